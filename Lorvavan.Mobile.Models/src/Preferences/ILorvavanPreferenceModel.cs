namespace Lorvavan.Mobile.Models.Preferences
{
	/// <summary>
	/// Marker for the models stored through the preferences services.
	/// </summary>
	public interface ILorvavanPreferenceModel
	{
	}
}
