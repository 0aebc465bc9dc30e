using System.Collections.Generic;

namespace GenericActionGameDisplay.Data.StoryData
{
    /// <summary>
    /// One scene of a conversation: its video, voice, text and the choices that lead on.
    /// </summary>
    public class StoryData
    {
        public int sceneId = 0;
        public string sceneRefName = "";
        public string sceneType = "";
        public int displayStateId = -1;
        public string soundFileName = "";
        public string headerText = "";
        public string bodyText = "";
        public List<QuestionData> questions = new List<QuestionData>();

        /// <summary>
        /// The scene (or, for PassThruToNewScene, the story) that the choice with this id leads to;
        /// -1 when there is no such choice.
        /// </summary>
        public int getQuestionId(int id)
        {
            foreach (QuestionData question in questions)
            {
                if (question.id == id) return question.sceneId;
            }
            return -1;
        }
    }

    public class QuestionData
    {
        public int id = 0;
        public int sceneId = 0;
        public string questionText = "";
    }
}
