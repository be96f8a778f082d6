/// <summary>
/// The axes a look rotation follows.
/// </summary>
public enum Axis { X_AND_Y, X, Y }
