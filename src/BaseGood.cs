/// <summary>
/// Base item data: type, id, icon name and level, with read-only price and max level. UseGood and
/// AddGood are empty virtual hooks for subclasses to override.
/// </summary>
public class BaseGood
{
    public GoodType type;

    int itemId;
    public string IconName;
    int price;
    int level;
    int maxLevel;

    public BaseGood(int itemId)
    {
        // The id has a private setter, so it can only be set through this constructor.
        mItemId = itemId;
    }

    /// <summary>
    /// Leaves the id, price, level and max level at 0.
    /// </summary>
    public BaseGood()
    {

    }

    public int mItemId
    {
        private set
        {
            itemId = value;
        }
        get
        {
            return itemId;
        }
    }

    public int mPrice
    {
        get
        {
            return price;
        }
    }

    public int mLevel
    {
        get
        {
            return level;
        }
        set
        {
            level = value;
        }
    }

    public int mMaxLevel
    {
        get
        {
            return maxLevel;
        }
    }

    public virtual void UseGood(int count)
    {
    }

    public virtual void AddGood(int count)
    {
    }
}
