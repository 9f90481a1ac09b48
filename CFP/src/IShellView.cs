/*
 * Contract for a shell view that can display itself.
 */
namespace CFP
{
    public interface IShellView
    {
        void ShowView();
    }
}
