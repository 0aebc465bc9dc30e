using System.Collections.Generic;
using GenericActionGameDisplay.Data;

namespace GenericActionGameDisplay.Tests
{
    // The story, display managers and data joined as Game1.LoadContent joins them.
    static class StorySetup
    {
        // The action and explore rooms that the story table reaches.
        public static readonly int[] rooms = { 1, 2, 3, 4, 5, 6, 9, 16, 100, 101, 102, 103, 104, 105, 110, 111, 112, 113, 114, 115, 116, 117, 118, 132, 137 };

        // The refIds that DisplayDataMasterCollection.loadConversationData maps to a conversation file.
        public static readonly int[] conversations = { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 100, 101, 105, 106, 110 };

        public static StoryData.GameStoryCollection newStory(out CurrentDisplayManagers currentDM, out DisplayDataMasterCollection masterCollection)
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

        // A new story with this room loaded.
        public static StoryData.GameStoryCollection loadRoom(int story, out CurrentDisplayManagers currentDM, out DisplayDataMasterCollection masterCollection)
        {
            string loop;
            StoryData.GameStoryCollection gameStory = newStory(out currentDM, out masterCollection);
            gameStory.loadStory(story, currentDM, new VariablesPerm(), out loop);
            return gameStory;
        }
    }
}
