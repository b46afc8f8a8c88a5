/// <summary>
/// The steps a pump walks a car through, in order.
/// </summary>
public enum ActionStates { WaitCar, WaitCarIn, WaitTakingOrder, WaitGearboxOpen, WaitForStartFixing, Fixing, WaitTakingMoney, WaitGoToCashbox, WaitCarOut }
