// Stand-in for the Facebook SDK for Unity (Facebook.Unity): starting the SDK and the app-request
// dialog, which answers with the friends the host picked, or cancelled, or an error.
using System;
using System.Collections.Generic;

namespace Facebook.Unity
{
	/// <summary>
	/// The answer of the app-request dialog.
	/// </summary>
	public interface IAppRequestResult
	{
		bool Cancelled { get; }

		/// <summary>
		/// The error message, or null when there was none.
		/// </summary>
		string Error { get; }

		/// <summary>
		/// The ids the request went to; empty when cancelled or failed.
		/// </summary>
		IEnumerable<string> To { get; }
	}

	public static class FB
	{
		/// <summary>
		/// Host setting: the friends the player picks in every app-request dialog.
		/// </summary>
		public static List<string> PickedFriends = new List<string>();

		/// <summary>
		/// Host setting: the next dialog is cancelled (cleared once a dialog has used it).
		/// </summary>
		public static bool CancelNextDialog;

		/// <summary>
		/// Host setting: the next dialog fails with this error (cleared once a dialog has used it).
		/// </summary>
		public static string NextDialogError;

		private static bool Initialized;

		public static bool IsInitialized
		{
			get { return Initialized; }
		}

		/// <summary>
		/// Starts the SDK; OnInitComplete is called once it has started.
		/// </summary>
		public static void Init(Action OnInitComplete)
		{
			Initialized = true;
			if (OnInitComplete != null)
			{
				OnInitComplete();
			}
		}

		/// <summary>
		/// Opens the app-request dialog. The request goes to To when given, else to the friends
		/// the host picked, less ExcludeIds, at most MaxRecipients; the player picking nobody is a
		/// cancel.
		/// </summary>
		public static void AppRequest(string Message, IEnumerable<string> To, IEnumerable<object> Filters, IEnumerable<string> ExcludeIds, int? MaxRecipients, string Data, string Title, Action<IAppRequestResult> Callback)
		{
			if (!Initialized)
			{
				throw new InvalidOperationException("Facebook object is not yet loaded. Did you call FB.Init?");
			}

			AppRequestResult Result = new AppRequestResult();

			if (!string.IsNullOrEmpty(NextDialogError))
			{
				Result.Error = NextDialogError;
			}
			else if (CancelNextDialog)
			{
				Result.Cancelled = true;
			}
			else
			{
				HashSet<string> Excluded = new HashSet<string>();
				if (ExcludeIds != null)
				{
					Excluded.UnionWith(ExcludeIds);
				}

				List<string> Recipients = new List<string>();
				foreach (string Id in To != null ? To : PickedFriends)
				{
					if (MaxRecipients.HasValue && MaxRecipients.Value > 0 && Recipients.Count >= MaxRecipients.Value)
					{
						break;
					}
					if (!string.IsNullOrEmpty(Id) && !Excluded.Contains(Id) && !Recipients.Contains(Id))
					{
						Recipients.Add(Id);
					}
				}

				if (Recipients.Count == 0)
				{
					Result.Cancelled = true;
				}
				else
				{
					Result.Recipients = Recipients;
				}
			}

			NextDialogError = null;
			CancelNextDialog = false;

			if (Callback != null)
			{
				Callback(Result);
			}
		}

		/// <summary>
		/// For the host: not started, and the default settings.
		/// </summary>
		public static void Reset()
		{
			Initialized = false;
			PickedFriends = new List<string>();
			CancelNextDialog = false;
			NextDialogError = null;
		}

		private class AppRequestResult : IAppRequestResult
		{
			public bool Cancelled { get; set; }

			public string Error { get; set; }

			public List<string> Recipients = new List<string>();

			public IEnumerable<string> To
			{
				get { return Recipients; }
			}
		}
	}
}
