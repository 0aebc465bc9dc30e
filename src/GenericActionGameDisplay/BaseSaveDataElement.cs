/*
 * Records checkpoint saves. addSaveData turns a fixed set of incoming codes into numbered slots
 * with display names, and addDataToList keeps saveDataList to one entry per slot, stamping each
 * with the UTC time it was written. lastSavedId reports which slot the latest call filled.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace GenericActionGameDisplay
{
    public class BaseSaveDataElement
    {
        public class saveDataShell
        {
            public int id=0;
            public string saveName="";
            public DateTime saveDateTime = DateTime.UtcNow;
        }
        
        public List<saveDataShell> saveDataList = new List<saveDataShell>();
        public int lastSavedId = -1;

        public void addSaveData(int id)
        {
            // Reset first, so any code outside 200–204 adds nothing and leaves lastSavedId at -1.
            // For example, 203 stores slot 4 and sets lastSavedId to 4.
            lastSavedId = -1;

            if (id == 200)
            {
                addDataToList(1, "Training Room - Niles Dead");  
                lastSavedId = 1;          
            }

            if (id == 201)
            {
                addDataToList(2, "Start - Old Power Plant");
                lastSavedId = 2;
            }
            if (id == 202)
            {
                addDataToList(3, "Meeting Scheduled");
                lastSavedId = 3;
            }

            if (id == 203)
            {
                addDataToList(4, "Visit CEO");
                lastSavedId = 4;
            }
            if (id == 204)
            {
                addDataToList(5, "Power the Plant");
                lastSavedId = 5;
            }
           
        }

        private void addDataToList(int id, string saveName)
        {
            // Drops an earlier entry with the same id so a resave replaces it, and the new entry
            // goes to the end of the list. The break leaves the loop before the enumerator sees
            // the changed list, which would otherwise throw.
            foreach (saveDataShell s in saveDataList)
            {
                if (s.id == id)
                {
                    saveDataList.Remove(s);
                    break;
                }
            }
            saveDataShell _s = new saveDataShell();
            _s.id = id;
            _s.saveName = saveName;
            _s.saveDateTime = DateTime.UtcNow;
            saveDataList.Add(_s);
        }
    }
}
