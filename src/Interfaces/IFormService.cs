/*
 * Loads the form data and saves the answers to card questions, returning the REST result.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using RenreLia.Model;
using RenreLia.Model.Form;
using RenreLia.Model.Registrations;

namespace RenreLia.Interfaces
{
    public interface IFormService
    {
        Task<RenreLiaFormDataDTO> GetRenreLiaFormData();
        Task<RestResult<string>> SaveAnswers(List<CardQuestionDTO> questions);
    }
}
