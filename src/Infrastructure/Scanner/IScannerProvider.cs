/*
 * Starts a scanner on the given navigation stack.
 */
using Xamarin.Forms;

namespace RenreLia.Infrastructure.Scanner
{
    public interface IScannerProvider
    {
        void Run(INavigation navigation);
    }
}
