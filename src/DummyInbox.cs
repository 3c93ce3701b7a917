/// <summary>
/// Holds one inbox message as handed to the constructor: sender and picture uid, title,
/// description, background type, chip amount, and seen and OK flags with their date-time strings.
/// Every property has a private setter and only the constructor sets them, so an instance does not
/// change after it is built. The cell template reads bg_type as a 1-based background index.
/// </summary>
public class DummyInbox
{
	public DummyInbox(int id, string uid, string profile_pic_uid, string title, string description, int bg_type, int chip, string created_datetime,
					  bool is_see, string see_datetime, bool is_ok, string ok_datetime)
	{
		this.id = id;
		this.uid = uid;
		this.profile_pic_uid = profile_pic_uid;
		this.title = title;
		this.description = description;
		this.bg_type = bg_type;
		this.chip = chip;
		this.created_datetime = created_datetime;
		this.is_see = is_see;
		this.see_datetime = see_datetime;
		this.is_ok = is_ok;
		this.ok_datetime = ok_datetime;
    }
	
	public int id
	{
		get; private set;
	}
	
	public string uid
	{
		get; private set;
	}
	
	public string profile_pic_uid
	{
		get; private set;
	}
	
	public string title
	{
		get; private set;
	}
	
	public string description
	{
		get; private set;
	}
	
	public int bg_type
	{
		get; private set;
	}

	public int chip
	{
		get; private set;
	}

	public string created_datetime
	{
		get; private set;
	}

	public bool is_see
	{
		get; private set;
	}

	public string see_datetime
	{
		get; private set;
	}

	public bool is_ok
	{
		get; private set;
	}

	public string ok_datetime
	{
		get; private set;
	}
	
}
