/*
 * Interface exposing a readable and writable integer ID to implementers.
 */
namespace WPFComponent.Common
{
    public interface IID
    {
        int ID
        {
            get;
            set;
        }
    }
}
