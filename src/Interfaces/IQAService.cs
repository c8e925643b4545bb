using System.Collections.Generic;
using System.Threading.Tasks;
using RenreLia.Model.QA;

namespace RenreLia.Interfaces
{
    public interface IQAService
    {
        /// <summary>
        /// Questions are keyed by the seminar's Guid, while reactions use a question's plain int
        /// id. A failed post gives null.
        /// </summary>
        Task<List<Question>> GetDiscussionForSeminarId(System.Guid seminarId);
        Task<int?> SendQuestion(System.Guid seminarId, string message);
        Task<int?> SaveOrRemoveReaction(int questionId);
    }
}

namespace RenreLia.ViewModel.QA
{
    public delegate void MyDelegate(string msg);
}
