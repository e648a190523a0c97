namespace WPFComponent.Model
{
    public enum SkinType
    {
        Red,
        Green,
        Blue
    }

    /// <summary>
    /// SetSkinType returns an int status code rather than throwing.
    /// </summary>
    public interface ISkinable
    {
        int SetSkinType(SkinType skinType);
    }
}
