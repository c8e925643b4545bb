/*
 * Contract for asynchronously handling the text content read by a scan.
 */
using System.Threading.Tasks;

namespace RenreLia.ViewModel
{
    public interface IScannerViewModel
    {
        Task ExecuteScan(string content);
    }
}
