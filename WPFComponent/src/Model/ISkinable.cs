/*
 * Implementers switch to the given SkinType and return an int status.
 */
namespace WPFComponent.Model
{
    public enum SkinType
    {
        Red,
        Green,
        Blue,
        Skin1,
        Skin2
    }

    public interface ISkinable
    {
        int SetSkinType(SkinType skinType);
    }
}
