/// <summary>
/// One configuration: a terrace or an awning in front of the customer's house. Saved projects are
/// listed by name and date ("yyyy-mm-dd_…").
/// </summary>
[System.Serializable]
public class Project
{
    public Terrazza terrazza;
    public Awning awning;
    public MyHome myHome;
    public string name;
    public string date;
}
