/// <summary>
/// Types of a W50 glazing element, as the positions of UbeController.fiftyTypes: 0 empty, 1
/// sliding, 2 fixed.
/// </summary>
public static class W50ElementType
{
    public const int Empty = 0;
    public const int Fixed = 2;
}
