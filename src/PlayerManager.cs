/// <summary>
/// Owns the player and the rules for spending and earning. Created by GameContext.
/// </summary>
public class PlayerManager
{
    public static PlayerManager Instance;

    public Player player = new Player();

    public PlayerManager()
    {
        Instance = this;
    }

    /// <summary>
    /// Career progress for the leaderboard and achievements: the number of unlocked career maps.
    /// </summary>
    public int MapLevel
    {
        get
        {
            return MapManager.Instance.mapList.FindAll(m => !m.Locked).Count;
        }
    }

    public void AddCoins(int coins)
    {
        player.Coins += coins;
    }

    public void AddTickets(int tickets)
    {
        player.Tickets += tickets;
    }

    /// <summary>
    /// Spends coins and returns true when there are enough; otherwise changes nothing.
    /// </summary>
    public bool GetCoins(int coins)
    {
        if (player.Coins < coins)
        {
            return false;
        }
        player.Coins -= coins;
        return true;
    }

    /// <summary>
    /// Spends tickets and returns true when there are enough; otherwise changes nothing.
    /// </summary>
    public bool GetTickets(int tickets)
    {
        if (player.Tickets < tickets)
        {
            return false;
        }
        player.Tickets -= tickets;
        return true;
    }

    /// <summary>
    /// Each time CurrentExp reaches needExp the level goes up, the excess carries over and the
    /// next level needs 50 more; then the locks of the levels reached open.
    /// </summary>
    public void AddExp(int exp)
    {
        player.CurrentExp += exp;
        while (player.CurrentExp >= player.needExp)
        {
            player.CurrentExp -= player.needExp;
            player.CurLevel++;
            player.needExp += 50;
        }
        player.OpenLocks();
    }
}
