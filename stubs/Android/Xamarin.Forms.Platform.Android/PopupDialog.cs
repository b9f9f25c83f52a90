// Stand-in for Xamarin.Forms.Platform.Android (XF 5), written for this project: the native dialog that shows a page's alert or action sheet.
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
	/// <summary>An alert or action sheet shown over the activity's page; a chosen button answers the page's request and closes it.</summary>
	public sealed class PopupDialog
	{
		readonly Action<string> _answer;

		PopupDialog (string kind, string title, string message, IEnumerable<string> buttons, string cancel, Action<string> answer)
		{
			Kind = kind;
			Title = title;
			Message = message;
			Buttons = buttons.Where (b => b != null).ToList ();
			Cancel = cancel;
			_answer = answer;
		}

		/// <summary>"Alert" or "ActionSheet".</summary>
		public string Kind { get; }
		public string Title { get; }
		public string Message { get; }
		public IReadOnlyList<string> Buttons { get; }
		/// <summary>What back (or a touch outside) answers.</summary>
		public string Cancel { get; }

		/// <summary>Accept answers true, cancel false.</summary>
		internal static PopupDialog Alert (AlertArguments args, Action close) =>
			new PopupDialog ("Alert", args.Title, args.Message, new [] { args.Accept, args.Cancel }, args.Cancel, b => { close (); args.SetResult (b == args.Accept); });

		/// <summary>The chosen button's text is the answer: the buttons, then destruction and cancel.</summary>
		internal static PopupDialog ActionSheet (ActionSheetArguments args, Action close) =>
			new PopupDialog ("ActionSheet", args.Title, null, (args.Buttons ?? Enumerable.Empty<string> ()).Concat (new [] { args.Destruction, args.Cancel }), args.Cancel, b => { close (); args.SetResult (b); });

		/// <summary>Taps the button with this text; false if the dialog has none.</summary>
		public bool Choose (string button)
		{
			if (!Buttons.Contains (button))
				return false;
			_answer (button);
			return true;
		}

		public void Dismiss () => _answer (Cancel);
	}
}
