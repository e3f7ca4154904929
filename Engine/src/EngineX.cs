namespace Engine
{
    /// <summary>
    /// The engine layer's root: a lazily created singleton that the game advances once per frame.
    /// </summary>
    public sealed class EngineX
    {
        /// <summary>
        /// The engine's clock: seconds advanced so far, the sum of every frame's delta time.
        /// </summary>
        public float m_fTime = 0f;

        private static EngineX instance;
        public static EngineX Instance()
        {
            if (instance == null)
            {
                instance = new EngineX();
            }
            return instance;
        }

        public void Update(float fDeltaTime)
        {
            m_fTime += fDeltaTime;
        }
    }
}
