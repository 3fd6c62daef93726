/// <summary>
/// Holds a name, time and faults text; ToString joins them with colons, so Name A, Time 12.5,
/// Faults 2 gives A:12.5:2.
/// </summary>
public class Player
{
    private string name; 
	private float time; 
	private string faults; 
	
    public Player()
    {
    }

    public string Name
	{
		get { return name; }
		set { name = value; }
	}
	
	public float Time
	{
		get { return time; }
		set { time = value; }
	}
	
	public string Faults
	{
		get { return faults; }
		set { faults = value; }
	}
	
	
	public override string ToString()
    {
        string retval;
 
        retval = Name + ":" + Time + ":" + Faults;
 
        return retval;
    }

}
