/*
 * Empty placeholder class for a chat list view model, with no members.
 */
namespace RenreLia.ViewModel.Chat
{
    class ChatListViewModel
    {
    }
}
