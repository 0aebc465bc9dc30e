/*
 * Keeps two string lists for a playthrough, one of story flags and one of inventory keys, and
 * answers questions about them. The add methods keep both lists free of duplicates by scanning
 * each list before appending. The replace and get methods swap in or hand out the list objects
 * themselves, so a caller holding a returned list sees later adds. The inventory is also reported
 * in a condensed form, as a count and as display names, in which the four employee ID keys
 * collapse into one entry.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace GenericActionGameDisplay.Data
{
    public class VariablesPerm
    {
        /// <summary>
        /// Flag names in insertion order; addVariable skips a value that is already present, so
        /// each name appears once unless a list with repeats is installed through
        /// replaceVariableList.
        /// </summary>
        List<string> variableList = new List<string>();
        
        public void addVariable(string value)
        {
            bool alreadyAdded=false;

            foreach (string s in variableList)
                if (s == value) alreadyAdded = true;

            if (!alreadyAdded) variableList.Add(value);
                    
        }


        /// <summary>
        /// Returns true only when the key was appended. Returns false when an equal string was
        /// already present, and then leaves the list unchanged.
        /// </summary>
        public bool addInventoryItem(string value)
        {
            bool alreadyAdded=false;

            foreach (string s in inventoryList)
                if (s == value) alreadyAdded = true;

            if (!alreadyAdded)
            {
                inventoryList.Add(value);
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Counts raw entries rather than distinct ids. A list built only through addInventoryItem
        /// gives 0 to 4, but a list installed by replaceInventoryList may hold repeats, and each
        /// repeat is counted.
        /// </summary>
        public int countOPP_UserIds()
        {
            int count = 0;

            foreach (string s in inventoryList)
            {
                if (s == "OPP_IDA") count++;
                else if(s=="OPP_IDB") count++;
                else if(s=="OPP_IDC") count++;
                else if (s == "OPP_IDD") count++;
            }
                    
            return count;
        }

        
        public bool checkForInventory(string value)
        {
            foreach (string s in inventoryList)
                if (s == value) return true;

            return false;
        }

        /// <summary>
        /// Each held item adds one, except that any mix of the four ID keys adds one in total, so
        /// the result ranges from 0 to 5; for example OPP_IDA, OPP_IDC and OPP_KeyA give 2. The
        /// non-short-circuit | runs all four lookups but yields the same truth value as ||.
        /// </summary>
        public int checkInventoryCount()
        {
            int count = 0;

            if (checkForInventory("OPP_IDA") | checkForInventory("OPP_IDB") | checkForInventory("OPP_IDC") | checkForInventory("OPP_IDD")) count++;
            
            if (checkForInventory("OPP_KeyA") ) count++;
            if(checkForInventory("OPP_KeyB")) count++;

            if (checkForInventory("OPP_EnergyConverter")) count++;
            if (checkForInventory("FaberBatteryDepleted")) count++;
            
            return count;
        }

        /// <summary>
        /// Stores the caller's list object itself, not a copy, so later changes made through either
        /// reference affect this instance.
        /// </summary>
        public void replaceVariableList(List<string> variableListCopy)
        {
            variableList = variableListCopy;
        }

        public void replaceInventoryList(List<string> inventoryListCopy)
        {
            inventoryList = inventoryListCopy;
        }

        /// <summary>
        /// Hands out the live list through the out parameter, so the caller receives the same
        /// object that later adds go into.
        /// </summary>
        public void getVariableList(out List<string> variableListCopy)
        {
            variableListCopy = variableList;
        }

        public void getInventoryList(out List<string> inventoryListCopy)
        {
            inventoryListCopy = inventoryList;
        }


        /// <summary>
        /// Builds a fresh list of display names under the same conditions and in the same order as
        /// checkInventoryCount, so its length always equals that method's result.
        /// </summary>
        public List<string> getInventoryList()
        {
            List<string> displayList = new List<string>();

            if (checkForInventory("OPP_IDA") | checkForInventory("OPP_IDB") | checkForInventory("OPP_IDC") | checkForInventory("OPP_IDD")) displayList.Add("Employee ID");

            if (checkForInventory("OPP_KeyA")) displayList.Add("Locker Key A");
            if (checkForInventory("OPP_KeyB")) displayList.Add("Locker Key B");

            if (checkForInventory("OPP_EnergyConverter")) displayList.Add("Energy Converter");
            if (checkForInventory("FaberBatteryDepleted")) displayList.Add("Depleted Faber-842 Battery");

            return displayList;
        }
        
        /// <summary>
        /// Declared after the methods that use it, which is harmless: field initializers run when
        /// the instance is created, before any method can be called.
        /// </summary>
        List<string> inventoryList = new List<string>();

        public bool checkForVariable(string value)
        {
            foreach (string s in variableList)
                if (s == value) return true;

            return false;
        }

        /// <summary>
        /// Maps an inventory key to the message shown when it is picked up. Several keys share one
        /// text, the pseudo-key AlreadyIN gives the duplicate message, and any unlisted key falls
        /// to the default, which echoes the key back.
        /// </summary>
        public string getInventoryAddText(string value)
        {
            switch (value)
            {
                case "OPP-PostItA":
                    return "Added User/Password to Inventory";
                case "OPP_IDA":
                    return "Added User Id to Inventory";
                case "OPP_IDB":
                    return "Added User Id to Inventory";
                case "OPP_IDC":
                    return "Added User Id to Inventory";
                case "OPP_IDD":
                    return "Added User Id to Inventory";
                case "OPP_DataFragA":
                    return "Added Found Data Fragment";
                case "OPP_DataFragB":
                    return "Added Found Data Fragment";
                case "OPP_DataFragC":
                    return "Added Found Data Fragment";
                case "FaberBatteryDepleted":
                    return "Added Depleted Faber Battery to Inventory";
                case "OPP_KeyA":
                    return "Added Locker Key to Inventory";
                case "OPP_KeyB":
                    return "Added Second Locker Key to Inventory";
                case "AlreadyIN":
                    return "Already in Inventory";
                default:
                    return "Not found = " + value;

            }
        }


    }

}
