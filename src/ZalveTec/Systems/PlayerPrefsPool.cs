namespace ZalveTec.Systems
{
    /// <summary>
    /// The entries of a pool: index i is saved as the pool's name, '_' and i.
    /// </summary>
    public class PlayerPrefsPool
    {
        PlayerPrefsPoolRef pool;

        public PlayerPrefsPool(PlayerPrefsPoolRef pool)
        {
            this.pool = pool;
        }

        public int Length
        {
            get { return this.pool.Length; }
        }

        public string GetEntryName(int i)
        {
            return this.pool.name + "_" + i;
        }
    }
}
