// Stand-in for the Facebook Unity SDK (not the real one): a share prints the story and answers with a plain result.
using System;
using UnityEngine;

namespace Facebook.Unity
{
	public enum ShareDialogMode { NATIVE }

	public interface IShareResult
	{
		bool Cancelled { get; }

		string Error { get; }
	}

	public delegate void FacebookDelegate<T> (T result);

	public static class FB
	{
		public static class Mobile
		{
			public static ShareDialogMode ShareDialogMode;
		}

		public static void FeedShare (string toId, Uri link, string linkName, string linkCaption, string linkDescription, Uri picture, string mediaSource, FacebookDelegate<IShareResult> callback)
		{
			Debug.Log ("[Facebook] " + Mobile.ShareDialogMode + " share: " + link + " | " + linkName + " | " + linkCaption + " | " + linkDescription);
			callback (new ShareResult ());
		}

		class ShareResult : IShareResult
		{
			public bool Cancelled { get { return false; } }

			public string Error { get { return null; } }
		}
	}
}
