/*
 * A fixed catalogue of 33 bottles, each a display label and a Resources path to its sprite. A
 * bottle's position in the array is its id: recipe ingredients and results, the saved counts read
 * with PlayerPrefManager.GetBottle(i) and Bottle.SetId all refer to bottles by this index.
 * Reordering or inserting entries therefore changes which bottle every stored id means.
 */
using System;
using Common;
using UnityEngine;

namespace Common
{
    public class BottleList
    {
        public struct BottleInfo
        {
            /// <summary>
            /// Display label, where a '\n' splits the text over two lines on the recipe panels.
            /// </summary>
            public string name;
            /// <summary>
            /// Path relative to a Resources folder, loaded with Resources.Load&lt;Sprite&gt;.
            /// </summary>
            public string path;

            public BottleInfo(string name, string path)
            {
                this.name = name;
                this.path = path;
            }

            /// <summary>
            /// Single-line form of the label, so "Heart of\nthe Prince" becomes "Heart of the
            /// Prince".
            /// </summary>
            public string flatName
            {
                get
                {
                    return name.Replace('\n', ' ');
                }
            }
        }

        /// <summary>
        /// Ids run from 0 for Glacial Ice to 32 for Stardust. The label and the path need not use
        /// the same wording, as with "Lion’s Strength" and ElixirOfLionsStrength, because only the
        /// path is used to find the sprite. New bottles belong at the end so that existing ids keep
        /// their meaning.
        /// </summary>
        public static BottleInfo[] bottles =
            {
            new BottleInfo("Glacial\nIce", "Bottles/GlacialIce"),
            new BottleInfo("Night\nBloom", "Bottles/NightBloom"),
            new BottleInfo("Spring\nWater", "Bottles/SpringWater"),
            new BottleInfo("Lifestone", "Bottles/LifeStone"),
            new BottleInfo("Lake\nLily", "Bottles/LakeLily"),
            new BottleInfo("Butterflies", "Bottles/Butterflies"),
            new BottleInfo("Moonsalt", "Bottles/MoonSalt"),
            new BottleInfo("Passion\nGlass", "Bottles/PassionGlass"),
            new BottleInfo("Radiant\nGems", "Bottles/RadiantGems"),
            new BottleInfo("Bashful\nfrog", "Bottles/BashfulFrog"),
            new BottleInfo("Heart of\nthe Prince", "Bottles/HeartOfPrince"),
            new BottleInfo("Poseidon\nTears", "Bottles/PoseidonsTears"),
            new BottleInfo("Golden\nCoral", "Bottles/GoldenCoral"),
            new BottleInfo("Golden\nFish", "Bottles/GoldenFish"),
            new BottleInfo("Tiger\nLily", "Bottles/TigerLily"),
            new BottleInfo("Dragon\nStone", "Bottles/DragonStone"),
            new BottleInfo("Lava", "Bottles/Lava"),
            new BottleInfo("Sun\nStone", "Bottles/SunStone"),
            new BottleInfo("Dragon\nFlame", "Bottles/DragonFlame"),
            new BottleInfo("Black\nWidow", "Bottles/BlackWidow"),
            new BottleInfo("Arcane\nCrystal", "Bottles/ArcaneCrystal"),
            new BottleInfo("Swamp\nWater", "Bottles/SwampWater"),
            new BottleInfo("Deadly\nPoison", "Bottles/DeadlyPoison"),
            new BottleInfo("Sick\nfish", "Bottles/SickFish"),
            new BottleInfo("Algae", "Bottles/Algae"),
            new BottleInfo("Potion of\nTranquility", "Bottles/PotionOfTranquility"),
            new BottleInfo("Lion’s\nStrength", "Bottles/ElixirOfLionsStrength"),
            new BottleInfo("Evil\nTendril", "Bottles/EvilTendril"),
            new BottleInfo("Love\nPotion", "Bottles/LovePotion"),
            new BottleInfo("Elixir of\nPavo’s Beauty", "Bottles/ElixirOfPavosBeauty"),
            new BottleInfo("Broken\nBottle", "Bottles/BottleBroken"),
            new BottleInfo("Potion of\nCourage", "Bottles/PotionOfCourage"),
            new BottleInfo("Stardust", "Bottles/Stardust")
        };
    }
}
