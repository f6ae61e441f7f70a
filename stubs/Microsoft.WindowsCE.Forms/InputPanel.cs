// Stand-in for Microsoft.WindowsCE.Forms.InputPanel, the soft input panel (on-screen keyboard)
// of a Pocket PC, which a desktop does not have. Like the device, it has one panel for all
// instances: enabling it on one raises EnabledChanged on each.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Microsoft.WindowsCE.Forms
{
	public class InputPanel
	{
		// The panel's height on a Pocket PC screen.
		private const int PanelHeight = 80;

		private static bool enabled;
		private static event EventHandler PanelChanged;

		public event EventHandler EnabledChanged;

		public InputPanel()
		{
			PanelChanged += new EventHandler(OnPanelChanged);
		}

		private void OnPanelChanged(object sender, EventArgs e)
		{
			if (EnabledChanged != null)
			{
				EnabledChanged(this, e);
			}
		}

		/// <summary>
		/// Whether the panel is up.
		/// </summary>
		public bool Enabled
		{
			get { return enabled; }
			set
			{
				if (enabled != value)
				{
					enabled = value;
					if (PanelChanged != null)
					{
						PanelChanged(this, EventArgs.Empty);
					}
				}
			}
		}

		/// <summary>
		/// The part of the screen that the panel leaves visible.
		/// </summary>
		public Rectangle VisibleDesktop
		{
			get
			{
				Rectangle area = Screen.PrimaryScreen.WorkingArea;
				if (enabled)
				{
					area.Height -= PanelHeight;
				}
				return area;
			}
		}
	}
}
