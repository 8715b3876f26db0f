/// <summary>
/// Three plain enums whose members take default values counting up from zero.
/// </summary>
public enum FadeInOutStatus { In, Out, InOut, In_OutAfterCollision, InAfterCollision, OutAfterCollision, InOutAfterCollision };

public enum RandomMoveCoordinates { None, XY, XZ, YZ, XYZ };

public enum ControllerType { DungeonCrawlerToggle, RealTimeStratToggle };
