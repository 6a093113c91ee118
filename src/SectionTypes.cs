/// <summary>
/// The pad's launch: JumpPad applies 32 for small and 38 for super.
/// </summary>
public enum JumpPadType { small, super }

/// <summary>
/// Spin direction for Tween_Rotate and Tween_RotateBack.
/// </summary>
public enum RotateDirection { left, right }

/// <summary>
/// The area a section belongs to, as in MapGeneration's Resources folders.
/// </summary>
public enum SectionArea { FirstArea, SecondArea, ThirdArea }

/// <summary>
/// A section's difficulty.
/// </summary>
public enum SectionType { easy, medium, hard }
