/// <summary>
/// Holds the panel id that GameFunction.Start hands to SwitchPanel.
/// </summary>
public class ApplicationModel
{
	public  static int PanelShow = 0;
}
