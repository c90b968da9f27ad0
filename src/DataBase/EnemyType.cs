namespace DataBase
{
    /// <summary>
    /// How an enemy moves.
    /// </summary>
    public enum EnemyType
    {
        /// <summary>
        /// Straight line.
        /// </summary>
        Linear
    }
}
