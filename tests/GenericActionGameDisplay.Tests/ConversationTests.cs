using System.Collections.Generic;
using System.Linq;
using GenericActionGameDisplay;
using GenericActionGameDisplay.Data;
using Xunit;

namespace GenericActionGameDisplay.Tests
{
    public class ConversationTests
    {
        static StoryData.GameStoryCollection newStory(out CurrentDisplayManagers currentDM, out DisplayDataMasterCollection masterCollection)
        {
            masterCollection = new DisplayDataMasterCollection();
            StoryData.GameStoryCollection gameStory = new StoryData.GameStoryCollection();
            currentDM = new CurrentDisplayManagers();
            currentDM.start();
            currentDM.addReferences(masterCollection, gameStory);
            masterCollection.addDataFragmentDataForSearches();
            gameStory.initialize(masterCollection, currentDM.backgroundDM.stateData, currentDM.enemyAISampleA.enemyWaveList, new List<DisplayText>(), null);
            gameStory.addStoryData();
            return gameStory;
        }

        [Fact]
        public void everyConversationLeadsToAPassThroughWithKnownScenesAndVideos()
        {
            CurrentDisplayManagers currentDM;
            DisplayDataMasterCollection masterCollection;
            newStory(out currentDM, out masterCollection);
            int[] refIds = { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 100, 101, 105, 106, 110 };
            foreach (int refId in refIds)
            {
                masterCollection.loadConversationData(refId, new VariablesPerm(), new StoryData.CoreSaveData());
                List<GenericActionGameDisplay.Data.StoryData.StoryData> scenes = masterCollection.sampleData.myStoryList;
                Assert.Contains(scenes, s => s.sceneId == 1);
                bool reachesExit = false;
                Queue<int> toVisit = new Queue<int>(new[] { 1 });
                HashSet<int> seen = new HashSet<int>();
                while (toVisit.Count > 0)
                {
                    int id = toVisit.Dequeue();
                    if (!seen.Add(id)) continue;
                    GenericActionGameDisplay.Data.StoryData.StoryData scene = scenes.SingleOrDefault(s => s.sceneId == id);
                    Assert.True(scene != null, "conversation " + refId + " has no scene " + id);
                    Assert.Contains(masterCollection.myVideoRefList, v => v.videoId == scene.displayStateId);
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
            StoryData.GameStoryCollection gameStory = newStory(out currentDM, out masterCollection);
            string loop;
            gameStory.loadStory(1002, currentDM, new VariablesPerm(), out loop);
            Assert.Equal(CurrentDisplayManagers.gameMainStateEnum.Conversation, currentDM.gameMainState);
            gameStory.updateConversationChoice(GamePadControl.direction.S, currentDM);
            Assert.Equal(2, gameStory.getCurrentQuestion());
            gameStory.nextConversation(currentDM, out loop);
            Assert.Equal("MainMenu:Normal", masterCollection.currentConversationData.sceneRefName);
        }
    }
}
