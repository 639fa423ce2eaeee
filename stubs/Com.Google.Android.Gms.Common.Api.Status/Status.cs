// Replaces the Google Play services Android binding type Com.Google.Android.Gms.Common.Api.Status (needed only as the return type of src's Result.getStatus()); a plain stand-in.
namespace Com.Google.Android.Gms.Common.Api
{
    /// <summary>Type only: nothing in the game creates or reads a Status.</summary>
    public class Status
    {
    }
}
