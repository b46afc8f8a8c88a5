/// <summary>
/// A TimeBasedItem with no members of its own.
/// </summary>
public class WheelTimeBasedItem : TimeBasedItem
{
}
