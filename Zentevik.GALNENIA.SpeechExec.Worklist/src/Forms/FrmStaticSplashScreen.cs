using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Forms
{
	public class FrmStaticSplashScreen : Form
	{
		/// <summary>
		/// Switches text rendering to antialiased grid-fit before the normal label painting.
		/// </summary>
		public class AntialiasedLabel : Label
		{
			protected override void OnPaint(PaintEventArgs e)
			{
				e.Graphics.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
				base.OnPaint(e);
			}
		}

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private Container components = null;

		private AntialiasedLabel lblProductType;
		private AntialiasedLabel lblCopyright;

		#region Constructor

		public FrmStaticSplashScreen()
		{
			Trace.LogEnter("FrmStaticSplashScreen", "FrmStaticSplashScreen");
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
		#endregion

		#region Properties

		public string ProductTitle 
		{
			set
			{
			}
		}

		public string ProductType 
		{
			set
			{
				lblProductType.Text = value;
			}
		}

		public string CopyrightText 
		{
			set
			{
				lblCopyright.Text = value;
			}
		}
		
		#endregion

		#region Public methods

		/// <summary>
		/// Hides Form.Show with new, so this version runs only when called through a
		/// FrmStaticSplashScreen reference. Refresh forces an immediate repaint so the splash is
		/// drawn right after it appears.
		/// </summary>
		public new void Show()
		{
			Trace.LogEnter("FrmStaticSplashScreen", "Show");
			// Replaces the FixedSingle border set in InitializeComponent.
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			base.Show();
			Refresh();
		}
		#endregion

		#region Private methods
		/// <summary>
		/// Dispose
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose( bool disposing )
		{
			// Releases the designer container only on an explicit dispose, then defers to the base
			// form.
			Trace.LogEnter("FrmSplashScreenBase", "Dispose", "{0}", disposing);
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblProductType = new FrmStaticSplashScreen.AntialiasedLabel();
			this.lblCopyright = new FrmStaticSplashScreen.AntialiasedLabel();
			this.SuspendLayout();
			// 
			// lblProductType
			// 
			this.lblProductType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.lblProductType.BackColor = System.Drawing.Color.Transparent;
            this.lblProductType.Font = new System.Drawing.Font("Tahoma", 23F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World, ((byte)(238)));
            this.lblProductType.ForeColor = System.Drawing.Color.Black;
            this.lblProductType.Location = new System.Drawing.Point(15, 81);
            this.lblProductType.Margin = new System.Windows.Forms.Padding(0);
            this.lblProductType.Name = "lblProductType";
            this.lblProductType.Size = new System.Drawing.Size(487, 33);
            this.lblProductType.TabIndex = 1;
            this.lblProductType.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblCopyright
            // 
            this.lblCopyright.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblCopyright.BackColor = System.Drawing.Color.Transparent;
            this.lblCopyright.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World, ((byte)(238)));
            this.lblCopyright.ForeColor = System.Drawing.Color.Black;
            this.lblCopyright.Location = new System.Drawing.Point(27, 292);
            this.lblCopyright.Margin = new System.Windows.Forms.Padding(0);
            this.lblCopyright.Name = "lblCopyright";
            this.lblCopyright.Size = new System.Drawing.Size(471, 32);
            this.lblCopyright.TabIndex = 3;
            this.lblCopyright.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // FrmStaticSplashScreen
            // 
            this.BackColor = System.Drawing.Color.White;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(520, 345);
            this.ControlBox = false;
            this.Controls.Add(this.lblCopyright);
            this.Controls.Add(this.lblProductType);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "FrmStaticSplashScreen";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.ResumeLayout(false);

        }
		#endregion
    }
}
