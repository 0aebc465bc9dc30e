/*
 * Drives the battery shield icons and the health bars of the HUD. On the first call to
 * addShieldHeathDisplay, populateShieldList lays out one icon per whole 200 EU of battery
 * capacity. Every later call runs updateShieldData, which moves each icon through a staggered
 * Wait, PopUp and Normal sequence and sets its frame from the current EU. Each icon and each HP
 * bar part is then written into a display entry taken from the sprite manager. currentHP persists
 * between calls, so the HP fill can climb gradually toward the real value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework.Storage;
using System.Xml.Serialization;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace GenericActionGameDisplay
{
    public class ShieldHPDisplayManager
    {
        /// <summary>
        /// Per-icon animation state. EUStart to EUEnd is the 200 EU slice of charge the icon
        /// represents, and scaleA is its draw scale.
        /// </summary>
        public class shieldDisplay
        {

            public int order { get; set; }
            public Vector2 position { get; set; }
            public float scaleA { get; set; }
            public float scaleB { get; set; }
            public bool isActive { get; set; }
            public float rotation { get; set; }
            public enum stateEnum { PopUp, Normal, Wait };
            public stateEnum state { get; set; }
            public TimeSpan myTimeSpan { get; set; }
            public double changeProgress { get; set; }
            public float depthOffSet { get; set; }
            public float EUStart { get; set; }
            public float EUEnd { get; set; }
            public Vector2 origin { get; set; }
            public string clipName { get; set; }
            public int currentFrame { get; set; }


        }
        
        
        private Int32 HpDisplay = 0;
        private List<shieldDisplay> shieldList = new List<shieldDisplay>();
        shieldDisplay s = new shieldDisplay();
        private int currentHP = 0;
        DisplayDataGameVersion d = new DisplayDataGameVersion();

        private void populateShieldList(BatteryData currentBattery)
        {
            shieldList.Clear();
            int _count = 0;
            float lastLeft = -1;
            float _x = 0;
            float _y = 0;
            
            // Whole 200 EU blocks only, so 300 EU gives 1 icon and 500 EU gives 2.
            int shieldCount = currentBattery.getTotalEU() / 200;

            // The x step is applied before each icon is placed, so the first icon sits at x 318
            // (289 + 29) and each next one is 29 further right, all on the row y 583.
            _x = 289;

            while (_count < shieldCount)
            {
                s = new shieldDisplay();
                s.order = 0;
                _x = _x + 29;
                _y = 583;
                s.clipName = "NewShield";
                s.currentFrame = 0;
                s.origin = new Vector2(26f,26f);

                // Icon n covers EU n*200 to n*200+199. For example, the third icon (n = 2) covers
                // 400–599.
                s.EUStart = _count * 200;
                s.EUEnd = ((_count + 1) * 200) - 1;

                s.state = shieldDisplay.stateEnum.Wait;
                // Each icon waits 200 ms longer than the one before it and starts at scale 0, so
                // the icons appear one by one from left to right.
                s.myTimeSpan = TimeSpan.FromMilliseconds(200 * _count);
                s.changeProgress = 0;
                s.position = new Vector2(_x,_y);
                s.order = _count;
                s.scaleA = 0f;
                s.scaleB = 0f;
                // Later icons get a slightly larger depth offset, so overlapping icons layer in a
                // fixed order.
                s.depthOffSet = .0001f * s.order;
                shieldList.Add(s);
                lastLeft = _x;

                _count++;
            }
            
        }

        public void updateShieldData(GameTime gameTime, int currentEU)
        {

            // isActive is cleared on each pass and set again only for the Normal-state icon whose
            // slice holds currentEU.
            foreach (shieldDisplay s in shieldList)
            {
                s.isActive = false;

                if (s.state == shieldDisplay.stateEnum.Wait)
                {
                    // Progress is elapsed milliseconds divided by the state's duration. Reaching 1
                    // ends the delay, switches the icon to a PopUp of 50 ms per frame and makes it
                    // visible by setting scaleA to 1.
                    s.changeProgress += gameTime.ElapsedGameTime.Milliseconds / s.myTimeSpan.TotalMilliseconds;
                    if (s.changeProgress >= 1)
                    {
                        s.changeProgress = 0;
                        s.myTimeSpan = TimeSpan.FromMilliseconds(50);
                        s.state = shieldDisplay.stateEnum.PopUp;
                        s.scaleA = 1;
                    }
                }
                else if (s.state == shieldDisplay.stateEnum.PopUp)
                {
                    s.changeProgress += gameTime.ElapsedGameTime.Milliseconds / s.myTimeSpan.TotalMilliseconds;
                    if (s.changeProgress >= 1)
                    {
                        s.changeProgress = 0;
                        // Steps one frame per 50 ms until frame 10, where the icon settles into
                        // Normal.
                        s.currentFrame = s.currentFrame + 1;
                        if (s.currentFrame >= 10)
                        {
                            s.currentFrame = 10;
                            s.state = shieldDisplay.stateEnum.Normal;
                        }
                        s.clipName = "NewShield";
                    }

                }
                else 
                {
                    //normal state
                    if (currentEU < s.EUStart)
                    {
                        s.clipName = "NewShield";
                        s.currentFrame = 0;
                    }
                    else if (currentEU >= s.EUStart && currentEU < s.EUEnd)
                    {
                        // The icon holding the current charge shows a partial frame from getFrame,
                        // based on the EU within its slice. For example, 250 EU on the second icon
                        // (200–399) gives 50, which is frame 6. Icons above the charge show frame
                        // 0, and icons fully passed show frame 10. A currentEU equal to EUEnd
                        // counts as passed.
                        s.isActive = true;
                        s.currentFrame = getFrame(currentEU - Convert.ToInt32(s.EUStart));
                        s.clipName = "NewShield";
                    }
                    else
                    {
                        s.clipName = "NewShield";
                        s.currentFrame = 10;
                    }
                }
            }
        }

        /// <summary>
        /// Maps EU within a slice to frames 0–10 in steps of 10: 0 gives 0, 1–9 give 1, 45 gives 5,
        /// and 90 or more give 10.
        /// </summary>
        public int getFrame(int value)
        {
            if (value == 0) return 0;
            else if (value < 10) return 1;
            else if (value < 20) return 2;
            else if (value < 30) return 3;
            else if (value < 40) return 4;
            else if (value < 50) return 5;
            else if (value < 60) return 6;
            else if (value < 70) return 7;
            else if (value < 80) return 8;
            else if (value < 90) return 9;
            else return 10;
        }
        
        public void addBonusHealth()
        {}

        public void addShieldHeathDisplay(SpriteDisplayDataManager spriteDM,BatteryData currentBattery, int maxHp, int hp, GameTime gameTime, HeroStatusData heroStatus)
        {
            Vector2 startPoint = new Vector2(223f, 515f);
            
            //generate shieldList
            if (shieldList.Count() == 0)
                populateShieldList(currentBattery);

            // The icon list is built only while it is empty, so its layout follows the battery
            // capacity seen on the first call. The update then runs on every call before drawing.
            updateShieldData(gameTime, currentBattery.getCurrentEU());
            
            foreach (shieldDisplay s in shieldList)
            {
                    
                                        
                        if (!(s.clipName == "")) {
                            d = spriteDM.getNextAvailableDisplay();
                            
                            d.position = s.position;
                            d.origin = s.origin;
                            d.textureName = "UI";
                            d.baseImageName = s.clipName;
                            d.currentFrame = s.currentFrame;
                            // Shield icons sit from depth 0.901 upward. Their scale follows
                            // scaleA, so an icon still in Wait draws at scale 0.
                            d.depth = 0.901f + s.depthOffSet;
                            d.scale = s.scaleA;
                        }
                        else
                            Console.WriteLine( s.clipName);
                
                   
            }


            if (heroStatus.isHPDisplayOn)
            {


                
                // The HP frame is drawn at depth 0.901, the fill over it at 0.902, and the
                // extended fill above that at 0.9021.
                d = spriteDM.getNextAvailableDisplay();
                d.position = new Vector2(200,610);
                d.textureName = "UI";
                d.baseImageName = "HPFrame";
                d.currentFrame = 0;
                d.depth = 0.901f;

                d = spriteDM.getNextAvailableDisplay();
                d.position = new Vector2(200, 610);
                d.textureName = "UI";
                d.baseImageName = "HP";
                d.currentFrame = 0;

                // currentHP climbs 10 per call toward hp and can overshoot by less than 10 before
                // snapping down to hp on the next call. Drops in hp snap at once.
                if (currentHP < hp)
                    currentHP += 10;
                
                else if (currentHP > hp)
                    currentHP = hp;

                // While the shown value is still catching up below 500, the fill width follows it
                // at 259 pixels times currentHP/500, so 300 gives 155.4, rounded to 155. When hp
                // equals maxHp, the override is 0. Otherwise the width follows the real hp on the
                // same scale, capped at 259.
                if (currentHP < hp && currentHP < 500)
                {
                    decimal health = Convert.ToDecimal(currentHP) / 500;
                    if (health > 1) health = 1;
                    d.spriteWidthOverride = System.Convert.ToInt32(Convert.ToDecimal(259) * health);
                }

                else if (hp == maxHp)
                    d.spriteWidthOverride = 0;
                else
                {
                    decimal health = Convert.ToDecimal(hp) / 500;
                    if (health > 1) health = 1;
                    d.spriteWidthOverride = System.Convert.ToInt32(Convert.ToDecimal(259) * health);
                }   

                d.depth = 0.902f;

                // Above 500 a second, extended bar is added, sized 382 times currentHP/maxHp. For
                // example, 550 of 1000 gives 210.1, rounded to 210. The width is forced to 382
                // once currentHP reaches maxHp, and to 0 at exactly 600.
                if (currentHP > 500)
                {
                    d = spriteDM.getNextAvailableDisplay();
                    d.position = new Vector2(200, 610);
                    d.textureName = "UI";
                    d.baseImageName = "HPExtended";
                    d.currentFrame = 0;

                    if (currentHP == 600)
                        d.spriteWidthOverride = 0;
                    else
                    {
                        decimal health = Convert.ToDecimal(currentHP) / maxHp;
                        if (health > 1) health = 1;
                        d.spriteWidthOverride = System.Convert.ToInt32(Convert.ToDecimal(382) * health);
                        if (currentHP >= maxHp)
                            d.spriteWidthOverride = 382;
                    }

                    d.depth = 0.9021f;
                }



            }
            
        }


    }
}
