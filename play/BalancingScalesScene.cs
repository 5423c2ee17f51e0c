using Common;
using UnityEngine;

namespace Play
{
    public static partial class Scenes
    {
        /// <summary>
        /// Two pans above a row of six coins of mass 10, one of them the odd coin of mass 11, and
        /// the trap at the top; pans, trap and coins lie apart, since both pans and the trap take
        /// whatever they touch for a coin.
        /// </summary>
        static void BalancingScales()
        {
            Camera();
            var manager = Make<BalancingScalesManager>("BalancingScalesManager");
            manager.gameOverText = Label("GameOverText", null, "", 0, 600);
            manager.leftPan = Pan("LeftPan", manager, -300);
            manager.rightPan = Pan("RightPan", manager, 300);
            var trap = Make<CoinTrap>("CoinTrap", null, 0, 350);
            trap.manager = manager;
            Trigger(trap, 150, 150);
            manager.coins = new Coin[6];
            for (int i = 0; i < 6; i++)
            {
                var coin = Make<Coin>("Coin_" + i, null, i * 100 - 250, -300);
                coin.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(80, 80);
                coin.gameObject.AddComponent<DraggableObject>();
                coin.isTheOne = i == 3;
                if (coin.isTheOne) coin.mass = 11;
                manager.coins[i] = coin;
            }
        }

        static ScalePan Pan(string name, BalancingScalesManager manager, float x)
        {
            var pan = Make<ScalePan>(name, null, x, 0);
            pan.manager = manager;
            var line = pan.gameObject.AddComponent<LineRenderer>();
            line.SetPositions(new[] { new Vector3(x - 150, 0), new Vector3(x + 150, 0) });
            Trigger(pan, 300, 100);
            return pan;
        }

        static void Trigger(Component owner, float width, float height)
        {
            var area = owner.gameObject.AddComponent<BoxCollider2D>();
            area.isTrigger = true;
            area.size = new Vector2(width, height);
        }
    }
}
