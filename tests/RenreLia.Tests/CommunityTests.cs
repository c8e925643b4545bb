/*
 * Drives the community pages (topic list, new topic, topic thread) as a logged-in visitor against
 * the stub server. The list is read from the view models, and taps are made by setting selections
 * or running commands on the UI thread through Phone.Invoke. After each step the tests wait until
 * the phone is idle, so every assertion sees the finished load.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using Plugin.Media;
using RenreLia.Infrastructure.CustomRenderers;
using RenreLia.PhonePlatform;
using RenreLia.Resources;
using RenreLia.ViewModel.Community;
using RenreLia.Views.Community;
using Xamarin.Forms;
using Xunit;

namespace RenreLia.Tests
{
    public class CommunityTests : AppTest
    {
        [Fact]
        public void TopicsAreListedByLatestActivityWithTheirLastComment()
        {
            LogIn();

            Assert.IsType<CommunityPage>(OpenMenu(AppResource.Home_Community));

            var community = ViewModel<CommunityViewModel>();
            // The topics load after the page appears, so the test waits for both rows.
            Phone.WaitFor(() => community.Topics.Count == 2);
            var lunch = community.Topics[0];
            // The lunch topic is first because its last comment is the latest activity in the
            // shipped data.
            Assert.Equal(("Where is the best lunch?", 2, "Thanks!"), (lunch.Topic, lunch.NoOfComments, lunch.LastComment));
            Assert.Equal(new DateTime(2026, 12, 11, 9, 25, 0), lunch.LastActivityDate);
            var robotics = community.Topics[1];
            // A topic with no comments shows its own opening text as its last comment; Smith
            // started it, so she owns it.
            Assert.Equal((0, "Anyone up for a chat about shop robots?", true), (robotics.NoOfComments, robotics.LastComment, robotics.IsOwner));
            Assert.True(community.CanCreateTopic);
        }

        [Fact]
        public void ANewTopicAppearsAtTheTopOfAFreshList()
        {
            LogIn();
            var addTopic = OpenAddTopic();

            var page = (AddTopicPage)Phone.VisiblePage;
            Phone.Invoke(() =>
            {
                // The first editor holds the title and the second the description.
                var editors = Tree(page).OfType<CustomEditor>().ToList();
                editors[0].Text = "Parking tips";
                editors[1].Text = "Where to park on day two?";
            });
            Assert.Equal("88", Phone.Invoke(() => page.FindByName<Label>("CharactersLeft").Text));
            Phone.Invoke(() => addTopic.PostTopicCommand.Execute(null));

            Phone.WaitFor(() => Phone.VisiblePage is CommunityPage && Phone.IsIdle);
            // Posting returns to the list by popping, so only the community page is left on the
            // stack.
            Assert.Single(Phone.Invoke(() => Phone.VisiblePage.Navigation.NavigationStack));
            var top = ViewModel<CommunityViewModel>().Topics.First();
            // The new topic's description becomes its last comment.
            Assert.Equal(("Parking tips", "Where to park on day two?", true), (top.Topic, top.LastComment, top.IsOwner));
        }

        [Fact]
        public void AnEmptyTitleIsRefusedAndNothingIsPosted()
        {
            LogIn();
            var addTopic = OpenAddTopic();

            Phone.Invoke(() =>
            {
                // Only the description is set, leaving the title empty.
                addTopic.Description = "No title";
                addTopic.PostTopicCommand.Execute(null);
            });
            Phone.WaitFor(() => Phone.IsIdle);

            Assert.True(addTopic.ErrorMsgVisible);
            Assert.IsType<AddTopicPage>(Phone.VisiblePage);
            Phone.Invoke(() => Phone.VisiblePage.Navigation.PopAsync());
            Phone.WaitFor(() => Phone.VisiblePage is CommunityPage && Phone.IsIdle);
            // Setting IsRefreshing on the RefreshView works like a pull to refresh. The list is
            // reloaded from the server, so a count still at 2 proves no topic was posted.
            Phone.Invoke(() => Tree(Phone.VisiblePage).OfType<RefreshView>().Single().IsRefreshing = true);
            Phone.WaitFor(() => !ViewModel<CommunityViewModel>().IsRefreshing && Phone.IsIdle);
            Assert.Equal(2, ViewModel<CommunityViewModel>().Topics.Count);
        }

        [Fact]
        public void ABadgeTypeThatMayNotCreateTopicsGetsTheDisabledText()
        {
            LogIn("Jones", "JONES2");

            OpenMenu(AppResource.Home_Community);

            var community = ViewModel<CommunityViewModel>();
            Assert.False(community.CanCreateTopic);
            // Jones's badge type is Press; the message names the badge type that is not allowed to
            // create topics.
            Assert.Equal(string.Format(AppResource.Community_CreateTopicDisabled, "Press"), community.CreateTopicDisabledMessage);
        }

        [Fact]
        public void TextAndPhotoCommentsAppearInTheThreadWithThePhotoServed()
        {
            LogIn();
            var topic = OpenTopic();
            Assert.Equal(new[] { "Try the noodle stand by B2.", "Thanks!" }, topic.Comments.Select(c => c.Comment));
            Assert.False(topic.Comments[0].IsOwner);

            Phone.Invoke(() =>
            {
                topic.Comment = "See you there";
                topic.SendCommand.Execute(null);
            });
            // A sent comment is added at the end of the thread, and the entry box is cleared.
            Phone.WaitFor(() => topic.Comments.Count == 3 && Phone.IsIdle);
            Assert.Equal(("See you there", true), (topic.Comments[2].Comment, topic.Comments[2].IsOwner));
            Assert.Equal(string.Empty, topic.Comment);

            var photo = Path.Combine(Phone.LocalFolder, "lunch.png");
            // The first four bytes are the PNG signature; the three after them are filler.
            var bytes = new byte[] { 0x89, 0x50, 0x4E, 0x47, 1, 2, 3 };
            File.WriteAllBytes(photo, bytes);
            CrossMedia.NextPhotoPath = photo;
            Phone.Invoke(() => topic.NewPhotoCommand.Execute(null));
            Phone.WaitFor(() => topic.Comments.Count == 4 && Phone.IsIdle);

            var imageId = topic.Comments[3].ImageId;
            Assert.NotNull(imageId);
            // The app's converter turns the image id into a server address; fetching it must
            // return the same bytes that were uploaded.
            var shown = Phone.Invoke(() => (UriImageSource)((IValueConverter)Application.Current.Resources["CommentPhotoConverter"]).Convert(imageId, null, null, null));
            using (var http = new HttpClient())
            {
                Assert.Equal(bytes, http.GetByteArrayAsync(shown.Uri).Result);
            }

            Phone.Invoke(() => Phone.VisiblePage.Navigation.PopAsync());
            Phone.WaitFor(() => Phone.VisiblePage is CommunityPage && Phone.IsIdle);
            // Back on the list, the topic's count includes both new comments (2 + 2 = 4).
            Assert.Equal(4, ViewModel<CommunityViewModel>().Topics[0].NoOfComments);
        }

        private static TopicViewModel OpenTopic()
        {
            OpenMenu(AppResource.Home_Community);
            var topic = ViewModel<CommunityViewModel>().Topics[0];
            // Selecting the item in the collection view is the tap that opens the thread.
            Phone.Invoke(() => Tree(Phone.VisiblePage).OfType<CollectionView>().Single().SelectedItem = topic);
            Phone.WaitFor(() => Phone.VisiblePage is TopicPage && Phone.IsIdle);
            return ViewModel<TopicViewModel>();
        }

        private static AddTopicViewModel OpenAddTopic()
        {
            OpenMenu(AppResource.Home_Community);
            Phone.Invoke(() => ViewModel<CommunityViewModel>().AddTopicCommand.Execute(null));
            Phone.WaitFor(() => Phone.VisiblePage is AddTopicPage && Phone.IsIdle);
            return ViewModel<AddTopicViewModel>();
        }

        /// <summary>
        /// Yields the element and all of its logical descendants, with each parent before its
        /// children.
        /// </summary>
        private static IEnumerable<Element> Tree(Element element) => new[] { element }.Concat(element.LogicalChildren.SelectMany(Tree));
    }
}
