/// <summary>
/// A click requests a video ad of the set variant, and ButtonUp is raised only through the callback
/// handed to that request.
/// </summary>
public class ConditionalButton : Button
{
	public VideoAdRequest.VideoAdVariant videoAdVariant;

	protected override void OnMouseUpAsButton()
	{
		VideoAdRequest.Request(videoAdVariant, OnButtonUp);
	}
}
