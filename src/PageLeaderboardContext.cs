/*
 * Holds the leaderboard page's data: a collection of row contexts plus a separate UserItem row
 * that the constructor creates and only this class can replace.
 */
using EZData;

public class PageLeaderboardContext : Context
{
    private readonly Collection<LeaderBoardItemContext> _privateLeaderBoardCollection = new Collection<LeaderBoardItemContext>(false);
    public Collection<LeaderBoardItemContext> LeaderBoardCollection
    {
        get
        {
            return _privateLeaderBoardCollection;
        }
    }
    public LeaderBoardItemContext UserItem
    {
        get;
        private set;
    }

    public PageLeaderboardContext()
    {
        UserItem = new LeaderBoardItemContext();
    }
}
