/*
 * Decides which texture assets a level needs, and which to load or release when moving from one
 * level to another. getTextures holds a fixed texture list for each level id, and
 * getContentManager maps each texture to the name of the content group that holds it.
 * addTextureList and deleteTextureList compare the current and next level's lists to find the
 * textures to load and to unload. getDistinctCMByID and deleteByCMList work with content groups
 * instead, finding which loaded groups the next level no longer uses.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace GenericActionGameDisplay
{
    class TextureLibrary
    {
        /// <summary>
        /// Every known id starts with the same four shared textures, and ids 1–11 and 20–24 then
        /// add their own scenery and enemy sets. Any other id returns an empty list. A new list is
        /// built on each call, so callers may change it freely.
        /// </summary>
        public List<string> getTextures(int id)
        {
            List<string> returnValue = new List<string>();

            switch (id)
            {
                case 1:
                    returnValue.Add("UI");
                    returnValue.Add("HeroBlood");
                    returnValue.Add("NessaUniformClose");
                    returnValue.Add("HeroMuzzleShots");
                    returnValue.Add("TrainingRoomACompress");
                    returnValue.Add("TrainingRoomA");
                    return returnValue;
                case 2:
                    returnValue.Add("UI");
                    returnValue.Add("HeroBlood");
                    returnValue.Add("NessaUniformClose");
                    returnValue.Add("HeroMuzzleShots");
                    return returnValue;
                case 3:
                    returnValue.Add("UI");
                    returnValue.Add("HeroBlood");
                    returnValue.Add("NessaUniformClose");
                    returnValue.Add("HeroMuzzleShots");
                    returnValue.Add("LowerLevels");
                    returnValue.Add("LowerLevelsCompressed");
                    returnValue.Add("LLSoldiers");
                    returnValue.Add("LLSoldiersCompressed");
                    returnValue.Add("TrainingRoomACompress");
                    returnValue.Add("TrainingRoomA");
                    return returnValue;
                case 4:
                    returnValue.Add("UI");
                    returnValue.Add("HeroBlood");
                    returnValue.Add("NessaUniformClose");
                    returnValue.Add("HeroMuzzleShots");
                    returnValue.Add("OPP");
                    returnValue.Add("OPP_Compressed");
                    returnValue.Add("OPP_PopupCompressed");
                    return returnValue;
                case 5:
                    returnValue.Add("UI");
                    returnValue.Add("HeroBlood");
                    returnValue.Add("NessaUniformClose");
                    returnValue.Add("HeroMuzzleShots");
                    returnValue.Add("CorridorA");
                    returnValue.Add("CorridorACompress");
                    returnValue.Add("LLSoldiers");
                    returnValue.Add("LLSoldiersCompressed");
                    returnValue.Add("LowerLevelsCompressed");
                    return returnValue;
                case 6:
                    returnValue.Add("UI");
                    returnValue.Add("HeroBlood");
                    returnValue.Add("NessaUniformClose");
                    returnValue.Add("HeroMuzzleShots");
                    returnValue.Add("BaseRoomA");
                    returnValue.Add("BaseRoomACompressed");
                    returnValue.Add("CorridorACompress");
                    returnValue.Add("BlueSoldiers");
                    returnValue.Add("RoomAEffects");
                    returnValue.Add("StorageRoomA");
                    return returnValue;
                case 7:
                    returnValue.Add("UI");
                    returnValue.Add("HeroBlood");
                    returnValue.Add("NessaUniformClose");
                    returnValue.Add("HeroMuzzleShots");
                    returnValue.Add("BaseRoomA");
                    returnValue.Add("BaseRoomACompressed");
                    returnValue.Add("BlueSoldiers");
                    returnValue.Add("RoomAEffects");
                    returnValue.Add("StorageRoomA");
                    return returnValue;
                case 8:
                    returnValue.Add("UI");
                    returnValue.Add("HeroBlood");
                    returnValue.Add("NessaUniformClose");
                    returnValue.Add("HeroMuzzleShots");
                    returnValue.Add("CorridorACompress");
                    returnValue.Add("RoomAEffects");
                    returnValue.Add("CorridorA");
                    returnValue.Add("CorridorABlueSoldiers");
                    return returnValue;
                case 9:
                    returnValue.Add("UI");
                    returnValue.Add("HeroBlood");
                    returnValue.Add("NessaUniformClose");
                    returnValue.Add("HeroMuzzleShots");
                    returnValue.Add("BaseRoomA");
                    returnValue.Add("BaseRoomACompressed");
                    returnValue.Add("BlueSoldiers");
                    returnValue.Add("RoomAEffects");
                    return returnValue;
                case 10:
                    returnValue.Add("UI");
                    returnValue.Add("HeroBlood");
                    returnValue.Add("NessaUniformClose");
                    returnValue.Add("HeroMuzzleShots");
                    returnValue.Add("BaseRoomA");
                    returnValue.Add("BlueSoldiers");
                    returnValue.Add("RoomAEffects");
                    returnValue.Add("StorageRoomA");
                    returnValue.Add("LLSoldiers");
                    returnValue.Add("OPP");
                    returnValue.Add("LowerLevels");
                    return returnValue;
                case 11:
                    returnValue.Add("UI");
                    returnValue.Add("HeroBlood");
                    returnValue.Add("NessaUniformClose");
                    returnValue.Add("HeroMuzzleShots");
                    returnValue.Add("LLSoldiers");
                    returnValue.Add("LLSoldiersCompressed");
                    returnValue.Add("OPP");
                    returnValue.Add("OPP_Compressed");
                    returnValue.Add("OPP_PopupCompressed");
                    returnValue.Add("LowerLevels");
                    returnValue.Add("LowerLevelsCompressed");
                    return returnValue;
                
                // Ids 20–24 follow the same pattern, and id 20 holds only the shared four, the
                // same as id 2.
                case 20:
                    returnValue.Add("UI");
                    returnValue.Add("HeroBlood");
                    returnValue.Add("NessaUniformClose");
                    returnValue.Add("HeroMuzzleShots");
                    return returnValue;
                case 21:
                    returnValue.Add("UI");
                    returnValue.Add("HeroBlood");
                    returnValue.Add("NessaUniformClose");
                    returnValue.Add("HeroMuzzleShots");
                    returnValue.Add("BaseRoomA");
                    returnValue.Add("CorridorA");
                    return returnValue;
                case 22:
                    returnValue.Add("UI");
                    returnValue.Add("HeroBlood");
                    returnValue.Add("NessaUniformClose");
                    returnValue.Add("HeroMuzzleShots");
                    returnValue.Add("StorageRoomA");
                    returnValue.Add("BlueSoldiers");
                    returnValue.Add("OPP");
                    return returnValue;
                case 23:
                    returnValue.Add("UI");
                    returnValue.Add("HeroBlood");
                    returnValue.Add("NessaUniformClose");
                    returnValue.Add("HeroMuzzleShots");
                    returnValue.Add("RoomAEffects");
                    returnValue.Add("LLSoldiers");
                    return returnValue;
                case 24:
                    returnValue.Add("UI");
                    returnValue.Add("HeroBlood");
                    returnValue.Add("NessaUniformClose");
                    returnValue.Add("HeroMuzzleShots");
                    returnValue.Add("LowerLevels");
                    returnValue.Add("TrainingRoomA");
                    return returnValue;
                

                default:
                    return returnValue;
            }
        }

        /// <summary>
        /// Every texture named in getTextures maps to one of Base, LSoldiers, Training, OPP or
        /// UpperOPP, and the four shared textures all map to Base. An unknown name gives NotSet,
        /// which getDistinctCMByID then treats as one more group.
        /// </summary>
        public string getContentManager(string textureName)
        {
            switch (textureName)
            {
                case "UI":
                    return "Base";
                case "HeroBlood":
                    return "Base";
                case "NessaUniformClose":
                    return "Base";
                case "HeroMuzzleShots":
                    return "Base";
                case "LowerLevels":
                    return "LSoldiers";
                case "LowerLevelsCompressed":
                    return "LSoldiers";
                case "LLSoldiers":
                    return "LSoldiers";
                case "LLSoldiersCompressed":
                    return "LSoldiers";
                case "TrainingRoomACompress":
                    return "Training";
                case "TrainingRoomA":
                    return "Training";
                case "OPP":
                    return "OPP";
                case "OPP_Compressed":
                    return "OPP";
                case "OPP_PopupCompressed":
                    return "OPP";
                case "BaseRoomA":
                    return "UpperOPP";
                case "BlueSoldiers":
                    return "UpperOPP";
                case "RoomAEffects":
                    return "UpperOPP";
                case "StorageRoomA":
                    return "UpperOPP";
                case "CorridorA":
                case "CorridorABlueSoldiers":
                    return "UpperOPP";
                case "BaseRoomACompressed":
                    return "UpperOPP";
                case "CorridorACompress":
                    return "UpperOPP";
                
                default:
                    return "NotSet";
            }
        }

        /// <summary>
        /// Returns the textures the next level needs that the current level's list does not already
        /// have. newId 0 returns an empty list. An unknown currentId contributes nothing, so the
        /// whole new list comes back. For example, current 2 with new 1 gives TrainingRoomACompress
        /// and TrainingRoomA.
        /// </summary>
        public List<string> addTextureList(int currentId, int newId)
        {
            List<string> returnValue = new List<string>();

            if (newId != 0)
            {
                List<string> currentList = new List<string>();
                List<string> newList = new List<string>();

                currentList = getTextures(currentId);
                newList = getTextures(newId);

                returnValue = newList; //list of textures to load - have to delete from that list the textures we already have

                // Each texture of the current level removes its first match from the result, so
                // the shared textures always drop out when both ids are known.
                foreach (string key in currentList)
                    foreach (string key2 in newList)
                        if (key2 == key)
                        {
                            // returnValue is the same list object as newList, so this removal
                            // changes the list being enumerated. The break leaves the inner loop
                            // before its enumerator moves again, which would otherwise throw
                            // InvalidOperationException.
                            returnValue.Remove(key2);
                            break;
                        }
            }

            return returnValue;
        }

        /// <summary>
        /// Collects the content group of each texture, keeping each group once in first-seen order.
        /// For example, level 1's textures give Base then Training, and level 4's give Base then
        /// OPP.
        /// </summary>
        public List<string> getDistinctCMByID(List<string> textureNameList)
        {
            List<string> returnValue = new List<string>();
            bool found = false;
            
            foreach (string key in textureNameList)
            {
                found = false;
                // Linear scan over the groups collected so far, which never exceed six: the five
                // named groups plus NotSet.
                foreach(string key2 in returnValue)
                    if (key2 == getContentManager(key))
                    {
                        found = true;
                        break;
                    }

                if(!found)
                    returnValue.Add(getContentManager(key));
            }

            return returnValue;
        }
        
        /// <summary>
        /// Given the content groups now loaded, returns those the next level's textures do not use.
        /// Base is never included, so the shared textures stay loaded. newId -1 or an empty current
        /// list returns nothing. An unknown newId needs no groups, so every loaded group except
        /// Base comes back. For example, Base and Training loaded with newId 4 (Base, OPP) gives
        /// Training.
        /// </summary>
        public List<string> deleteByCMList(List<string> current, int newId)
        {
            List<string> returnValue = new List<string>();

            if (newId != -1 && current.Count() != 0)
            {
                List<string> _newList = new List<string>();

                _newList = getDistinctCMByID(getTextures(newId));

                bool found = false;

                foreach (string key in current)
                {
                    found = false;
                    foreach (string key2 in _newList)
                        if (key2 == key)
                        {
                            found = true;
                            break;
                        }

                    if (!found)
                    {
                        if (key != "Base")
                            returnValue.Add(key);
                    }
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Returns the current level's textures that the next level does not list, leaving out the
        /// four shared textures so they are never unloaded here. Either id being 0 returns an empty
        /// list. For example, current 1 with new 2 gives TrainingRoomACompress and TrainingRoomA.
        /// Current 3 with new 4 gives all six of level 3's own textures, since none of them appear
        /// in level 4.
        /// </summary>
        public List<string> deleteTextureList(int currentId, int newId)
        {
            List<string> returnValue = new List<string>();

            if(currentId != 0 && newId != 0)
            {
                List<string> currentList = new List<string>();
                List<string> newList = new List<string>();

                currentList = getTextures(currentId);
                newList = getTextures(newId);

                bool found = false;

                foreach (string key in currentList)
                {
                    found = false;
                    foreach (string key2 in newList)
                        if (key2 == key)
                        {
                            found = true;
                            break;
                        }

                    if (!found)
                    {
                        if (key != "UI" && key != "NessaUniformClose" && key != "HeroBlood" && key != "HeroMuzzleShots")
                            returnValue.Add(key);
                    }
                }
            }


            return returnValue;
        }
    }
}
