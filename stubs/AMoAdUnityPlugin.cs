// Stand-in for the AMoAd ad plugin. Shows nothing: it keeps which ads are registered and shown.
using System.Collections.Generic;

/// <summary>
/// Register ignores every size, alignment, transition, image and offset argument and keeps only the
/// sid, while the real plugin lays out the banner with them.
/// </summary>
public static class AMoAdUnityPlugin
{
	public enum BannerSize { B320x50 }
	public enum HorizontalAlign { Center }
	public enum VerticalAlign { Bottom }
	public enum AdjustMode { Responsive }
	public enum RotateTransition { None }
	public enum ClickTransition { None }
	public enum AndroidRotateTransition { None }
	public enum AndroidClickTransition { None }

	static HashSet<string> _registered = new HashSet<string>();
	static HashSet<string> _shown = new HashSet<string>();

	public static void Register(string sid, BannerSize size, HorizontalAlign halign, VerticalAlign valign, AdjustMode mode, RotateTransition rotate, ClickTransition click, string image, int x, int y, AndroidRotateTransition androidRotate, AndroidClickTransition androidClick)
	{
		_registered.Add(sid);
	}

	public static void RegisterInterstitialAd(string sid) { _registered.Add(sid); }
	public static void SetInterstitialPanel(string sid, string image) { }
	public static void Show(string sid) { _shown.Add(sid); }
	public static void Hide(string sid) { _shown.Remove(sid); }
	public static void ShowInterstitialAd(string sid) { _shown.Add(sid); }
	public static void CloseInterstitialAd(string sid) { _shown.Remove(sid); }

	public static void Dispose(string sid)
	{
		_shown.Remove(sid);
		_registered.Remove(sid);
	}
}
