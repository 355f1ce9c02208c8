/*
 * Text console page that runs each typed command through ApiExpr.RunExpr and echoes it into a log
 * shown above the input field. Commands that contain spaces are first rewritten from 'name arg
 * arg' form into call syntax by FormatOrderText.
 */
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;

namespace Mellenex.Game
{
	public class GmPage_Console : GmPageBase
	{
		public override string mPageName
		{
			get
			{
				return "  Console  ";
			}
		}

		public override void DrawGUI()
		{
			GUILayout.BeginVertical(Array.Empty<GUILayoutOption>());
			GUILayout.TextArea(this.mConsoleLog, this.mPanel.mInputStyle.textArea, new GUILayoutOption[]
			{
				GUILayout.Width((float)(Screen.width - 40)),
				GUILayout.Height((float)Screen.height * 0.4f)
			});
			this.mOrderText = GUILayout.TextField(this.mOrderText, this.mPanel.mInputStyle.textField, new GUILayoutOption[]
			{
				GUILayout.Width((float)(Screen.width - 40)),
				GUILayout.Height(45f)
			});
			if (GUILayout.Button("Send", this.mPanel.mStyleMiddle.button, Array.Empty<GUILayoutOption>()))
			{
				// The Send button keeps the input text, unlike the Return key below, which also
				// clears it.
				if (this.mOrderText.Contains(" "))
				{
					global::Mellenex.Api.ApiExpr.RunExpr(this.FormatOrderText(this.mOrderText));
				}
				else
				{
					global::Mellenex.Api.ApiExpr.RunExpr(this.mOrderText);
				}
				this.AddLog("execute: " + this.mOrderText);
			}
			Event current = Event.current;
			if (current.type == EventType.KeyDown)
			{
				if (current.keyCode == KeyCode.Return)
				{
					global::Mellenex.Api.ApiExpr.RunExpr(this.mOrderText.Contains(" ") ? this.FormatOrderText(this.mOrderText) : this.mOrderText);
					this.AddLog("execute: " + this.mOrderText);
					this.mOrderText = "";
				}
				else if (current.keyCode == KeyCode.D)
				{
					TEngine.Log.Info(string.Format("e.control = {0}", current.control));
					// Ctrl+D clears the input without running it.
					if (current.control)
					{
						this.mOrderText = "";
					}
				}
			}
			GUILayout.EndVertical();
		}

		public GmPage_Console(GmPanel gmPanel) : base(gmPanel)
		{
		}

		public override void OnInit()
		{
			this.mConsoleStyle.fontSize = 22;
		}

		public override void DrawGUINolimit()
		{
		}

		public override void OnClose()
		{
		}

		public override void OnPick()
		{
		}

		private void AddLog(string log)
		{
			// Each entry is appended after a newline with a '>> ' prefix, and the log keeps
			// growing.
			this.mConsoleLog = string.Format("{0}\n>> {1}", this.mConsoleLog, log);
		}

		/// <summary>
		/// Turns space-separated words into a call. For example, 'add  1 2' becomes 'add 1 2 '
		/// after the added space and the collapsing step. The first space then becomes '(', the
		/// last becomes ')' and any others become ',', giving 'add(1,2)'.
		/// </summary>
		public string FormatOrderText(string input)
		{
			if (string.IsNullOrEmpty(input))
			{
				return input;
			}
			// The added trailing space provides the position for the closing parenthesis.
			input += " ";
			input = this.RemoveConsecutiveSpaces(input);
			if (input.Count((char c) => c == ' ') == 0)
			{
				return input + " ";
			}
			StringBuilder stringBuilder = new StringBuilder(input);
			int firstSpace = stringBuilder.ToString().IndexOf(' ');
			if (firstSpace != -1)
			{
				stringBuilder[firstSpace] = '(';
			}
			int lastSpace = stringBuilder.ToString().LastIndexOf(' ');
			if (lastSpace != firstSpace && lastSpace != -1)
			{
				stringBuilder[lastSpace] = ')';
			}
			string text = stringBuilder.ToString();
			text = text.Replace(" ", ",");
			stringBuilder.Clear();
			stringBuilder.Append(text);
			return stringBuilder.ToString();
		}

		private string RemoveConsecutiveSpaces(string input)
		{
			// Any run of whitespace, including tabs and newlines, becomes a single space.
			return Regex.Replace(input, "\\s+", " ");
		}

		public int mWeapCount;

		private string mConsoleLog = "";

		private string mOrderText = "";

		private GUIStyle mConsoleStyle = new GUIStyle();
	}
}
