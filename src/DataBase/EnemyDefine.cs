namespace DataBase
{
    /// <summary>
    /// Serializable lets Unity store these public fields.
    /// </summary>
    [System.Serializable]
    public class EnemyDefine
    {
        /// <summary>
        /// 唯一ID
        /// </summary>
        public int ID;

        /// <summary>
        /// 图片ID
        /// </summary>
        public int ResID;

        /// <summary>
        /// Starts empty, not null, when unassigned.
        /// </summary>
        public string Name = string.Empty;

        /// <summary>
        /// 移动方式
        /// </summary>
        public EnemyType EnemyType;

        /// <summary>
        /// 直线速度
        /// </summary>
        public float LinearSpeed;

        public int Score;
    }
}
