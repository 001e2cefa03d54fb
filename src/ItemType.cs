/// <summary>
/// What stands in a slot of a block's lane. Coins and Barigade slots also get coin rows.
/// </summary>
public enum ItemType { Coins, Barigade, LargeBarigade, RedTrain, GreenTrain, SlantTrain, MovingTrain, SmallMovingTrain }
