/*
 * Checks the conversation data and the main menu flow through it. Every listed conversation is
 * walked as a graph of scenes from scene 1. Choosing the second answer of the main menu is then
 * followed to the normal start.
 */
using System.Collections.Generic;
using System.Linq;
using GenericActionGameDisplay;
using GenericActionGameDisplay.Data;
using Xunit;

namespace GenericActionGameDisplay.Tests
{
    public class ConversationTests
    {
        [Fact]
        public void everyConversationLeadsToAPassThroughWithKnownScenesAndVideos()
        {
            CurrentDisplayManagers currentDM;
            DisplayDataMasterCollection masterCollection;
            StorySetup.newStory(out currentDM, out masterCollection);
            foreach (int refId in StorySetup.conversations)
            {
                masterCollection.loadConversationData(refId, new VariablesPerm(), new StoryData.CoreSaveData());
                // The scene list is read after each load, so it holds the scenes of the
                // conversation just loaded.
                List<GenericActionGameDisplay.Data.StoryData.StoryData> scenes = masterCollection.sampleData.myStoryList;
                Assert.Contains(scenes, s => s.sceneId == 1);
                bool reachesExit = false;
                // This is a breadth-first walk. The seen set stops answers that loop back to an
                // earlier scene from being walked again, and SingleOrDefault throws if two scenes
                // share an id.
                Queue<int> toVisit = new Queue<int>(new[] { 1 });
                HashSet<int> seen = new HashSet<int>();
                while (toVisit.Count > 0)
                {
                    int id = toVisit.Dequeue();
                    if (!seen.Add(id)) continue;
                    GenericActionGameDisplay.Data.StoryData.StoryData scene = scenes.SingleOrDefault(s => s.sceneId == id);
                    Assert.True(scene != null, "conversation " + refId + " has no scene " + id);
                    Assert.Contains(masterCollection.myVideoRefList, v => v.videoId == scene.displayStateId);
                    // A pass-through scene ends the conversation, so it needs no questions and
                    // none are followed.
                    if (scene.sceneType == "PassThruToNewScene") { reachesExit = true; continue; }
                    Assert.NotEmpty(scene.questions);
                    foreach (GenericActionGameDisplay.Data.StoryData.QuestionData q in scene.questions) toVisit.Enqueue(q.sceneId);
                }
                Assert.True(reachesExit, "conversation " + refId + " never ends");
            }
        }

        [Fact]
        public void choosingNormalInTheMainMenuReachesTheNormalStart()
        {
            CurrentDisplayManagers currentDM;
            DisplayDataMasterCollection masterCollection;
            StoryData.GameStoryCollection gameStory = StorySetup.newStory(out currentDM, out masterCollection);
            string loop;
            gameStory.loadStory(1002, currentDM, new VariablesPerm(), out loop);
            Assert.Equal(CurrentDisplayManagers.gameMainStateEnum.Conversation, currentDM.gameMainState);
            // One push south moves the menu choice to the second answer, which nextConversation
            // then follows.
            gameStory.updateConversationChoice(GamePadControl.direction.S, currentDM);
            Assert.Equal(2, gameStory.getCurrentQuestion());
            gameStory.nextConversation(currentDM, out loop);
            Assert.Equal("MainMenu:Normal", masterCollection.currentConversationData.sceneRefName);
        }
    }
}
