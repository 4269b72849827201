/// <summary>The items of one side of a four-sided product.</summary>
[System.Serializable]
public class InspectorItems
{
    public InspectorItem[] sideItems;
}
