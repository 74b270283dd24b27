// Stand-in for the Qarth framework's message box: Show writes title and text to the log and makes
// the box the one on screen; the person at the screen answers it with ClickOk or ClickCancel.
using System;

namespace Qarth
{
	public enum MsgBoxUIStyle
	{
		Default,
	}

	public class MsgBox : TSingleton<MsgBox>
	{
		private Builder m_ShownBox;

		public Builder CreateBuilder()
		{
			return new Builder();
		}

		public void ClickOk()
		{
			Answer().m_OkListener?.Invoke();
		}

		public void ClickCancel()
		{
			Answer().m_CancelListener?.Invoke();
		}

		private Builder Answer()
		{
			Builder box = m_ShownBox;
			m_ShownBox = null;
			return box;
		}

		public class Builder
		{
			private string m_Title;
			private string m_Context;
			internal Action m_OkListener;
			internal Action m_CancelListener;

			public Builder SetModal(bool modal)
			{
				return this;
			}

			public Builder SetOKButtonTitle(string title)
			{
				return this;
			}

			public Builder SetCancelButtonTitle(string title)
			{
				return this;
			}

			public Builder SetUIStyle(MsgBoxUIStyle style)
			{
				return this;
			}

			public Builder SetTitle(string title)
			{
				m_Title = title;
				return this;
			}

			public Builder SetContext(string context)
			{
				m_Context = context;
				return this;
			}

			public Builder SetOkListener(Action listener)
			{
				m_OkListener = listener;
				return this;
			}

			public Builder SetCancelListener(Action listener)
			{
				m_CancelListener = listener;
				return this;
			}

			public void Show()
			{
				Log.i("[MsgBox] " + m_Title + ": " + m_Context);
				MsgBox.S.m_ShownBox = this;
			}
		}
	}
}
