namespace DataBase
{
    /// <summary>
    /// One record of the character table (leaders, followers and free sheep).
    /// </summary>
    [System.Serializable]
    public class PlayerCharacterDefine
    {
        /// <summary>
        /// 唯一ID
        /// </summary>
        public int ID;

        /// <summary>
        /// Prefab id under Prefabs/Characters.
        /// </summary>
        public int ResID;

        /// <summary>
        /// Move speed.
        /// </summary>
        public float Speed;

        /// <summary>
        /// Move acceleration.
        /// </summary>
        public float Acceleration;

        /// <summary>
        /// Team colour as hex digits without a leading '#', e.g. "FF8800".
        /// </summary>
        public string IndicatorColor;
    }
}
