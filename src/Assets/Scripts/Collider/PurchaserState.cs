/// <summary>
/// Purchaser state.
/// Used to store the event that StoreManager will raise.
/// </summary>
public class PurchaserState
{
	/// <summary>
	/// Static, so it lasts for the whole process across scenes and is false until set.
	/// </summary>
	public static bool IsInitialised{ get; set; }
}
