/*
 * Declares a class with only an empty constructor and no fields or methods.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using GenericActionGameDisplay.Data;

namespace GenericActionGameDisplay
{
    class TestEnemyManager
    {
        public TestEnemyManager()
        {
        }
    }
}
