/*
 * Holds one examine entry as public fields with initial values: an id, condition strings, header
 * and body text, three choices A to C each with text, choice types, target ids and variable lists,
 * plus pop-up clip, texture, origin and button placement. Nothing in the class acts on this data.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;

namespace StoryData
{
    public class ExamineData
    {

        public List<string> conditionVariable = new List<string>();
        public int ExamId = 0;

        public bool isExamine = false;
        public bool isPopUp = false;
        public string headerText = "";
        public string bodyText = "";
        public string ChoiceA = "";
        public string ChoiceB = "";
        public string ChoiceC = "";
        /// <summary>
        /// First choice types default to Exit, second ones to NA.
        /// </summary>
        public choiceType choiceTypeA = choiceType.Exit;
        public choiceType choiceTypeB = choiceType.Exit;
        public choiceType choiceTypeC = choiceType.Exit;
        public choiceType choiceTypeA2 = choiceType.NA;
        public choiceType choiceTypeB2 = choiceType.NA;
        public choiceType choiceTypeC2 = choiceType.NA;
        /// <summary>
        /// Ids default to -1; each choice has three id slots but only two type fields.
        /// </summary>
        public int choiceAId = -1;
        public int choiceBId = -1;
        public int choiceCId = -1;
        public int choiceA2Id = -1;
        public int choiceB2Id = -1;
        public int choiceC2Id = -1;
        public int choiceA3Id = -1;
        public int choiceB3Id = -1;
        public int choiceC3Id = -1;
        public List<string> setVariableA = new List<string>();
        public List<string> setVariableB = new List<string>();
        public List<string> setVariableC = new List<string>();
        public string pu_clipName = "";
        public string pu_textureName = "";
        public Vector2 pu_origin;
        public Vector2 pu_buttonPosition;
        public enum choiceType { Exit, PlayClip, SetVariableID, GotoStoryId, PowerUI, FireGun,NA }
    }
}
