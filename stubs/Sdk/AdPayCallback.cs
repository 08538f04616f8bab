// Stand-in for the billing SDK's purchase callback holder. The stand-in store never calls it.
using System;

public class AdPayCallback
{
	private static AdPayCallback instance;
	public static AdPayCallback Instance { get { return instance ?? (instance = new AdPayCallback()); } }

	public Action<string> callback;

	public void SetCallback(Action<string> action) { callback = action; }
}
