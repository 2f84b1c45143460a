// Stand-in for the EzySlice plug-in's TextureRegion: the texture range a cross-section would use (kept, not applied).
namespace EzySlice
{
    public struct TextureRegion
    {
        private readonly float m_StartX;
        private readonly float m_StartY;
        private readonly float m_EndX;
        private readonly float m_EndY;

        public TextureRegion(float startX, float startY, float endX, float endY)
        {
            m_StartX = startX;
            m_StartY = startY;
            m_EndX = endX;
            m_EndY = endY;
        }
    }
}
