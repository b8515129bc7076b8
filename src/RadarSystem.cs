/// <summary>
/// Two enums: nine top/middle/bottom by left/center/right positions plus custom, and axes X, Y, Z.
/// </summary>
public enum radarLocationValues {topLeft, topCenter, topRight, middleLeft, middleCenter, middleRight, bottomLeft, bottomCenter, bottomRight, custom}
public enum ConstraintAxis {X, Y, Z}
