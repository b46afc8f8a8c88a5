/// <summary>
/// Adds nothing to TimeBasedItem and inherits its cooldown check unchanged.
/// </summary>
public class CustomTimeBasedItem : TimeBasedItem
{
}
