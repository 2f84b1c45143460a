// Stand-in for the EzySlice plug-in's TextureRegion: the texture range a cross-section would use (not applied: no mesh maths).
namespace EzySlice
{
    public struct TextureRegion
    {
        public TextureRegion(float startX, float startY, float endX, float endY)
        {
        }
    }
}
