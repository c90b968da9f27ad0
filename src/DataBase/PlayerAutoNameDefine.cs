using System;
namespace DataBase
{
    /// <summary>
    /// Serializable so Unity stores the 64-bit ID and name.
    /// </summary>
    [Serializable]
    public class PlayerAutoNameDefine
    {
        /// <summary>
        /// ID。
        /// </summary>
        public Int64 ID;

        /// <summary>
        /// 名字。
        /// </summary>
        public String Name = string.Empty;
    }
}
