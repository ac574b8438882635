/*
 * A WinForms Panel that paints double-buffered and either creates its own horizontal and vertical
 * scroll bars or adopts a pair supplied from outside. The ownership flag records which case holds,
 * so adopting external bars first removes any self-created ones from the panel's controls.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace PartsEngine {
	public class CPanelダブルバッファ: Panel {
		public bool m_bスクロールバーを所有 { get; protected set; }

		public HScrollBar m_scrl横;
		public VScrollBar m_scrl縦;

		public CPanelダブルバッファ() {
			this.SetStyle(ControlStyles.DoubleBuffer, true);
			this.SetStyle(ControlStyles.UserPaint, true);
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true); 
		}
		public void スクロールバーを作成する() {
			m_scrl横 = new HScrollBar();
			m_scrl横.Anchor = ( AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom );
			// Both bars are 18 pixels thick and leave an 18-pixel square free in the bottom-right
			// corner; the anchors keep them on the bottom and right edges as the panel resizes.
			m_scrl横.Location = new System.Drawing.Point(0, this.Height - 18);
			m_scrl横.Size = new System.Drawing.Size(this.Width - 18, 18);
			this.Controls.Add(m_scrl横);

			m_scrl縦 = new VScrollBar();
			m_scrl縦.Anchor = ( AnchorStyles.Top | AnchorStyles.Right | AnchorStyles.Bottom );
			m_scrl縦.Location = new System.Drawing.Point(this.Width - 18, 0);
			m_scrl縦.Size = new System.Drawing.Size(18, this.Height - 18);
			this.Controls.Add(m_scrl縦);

			m_bスクロールバーを所有 = true;
		}
		public void スクロールバーを設定する(HScrollBar scrl横, VScrollBar scrl縦) {
			if (m_bスクロールバーを所有) {
				this.Controls.Remove(m_scrl横);
				this.Controls.Remove(m_scrl縦);
			}
			m_scrl横 = scrl横;
			m_scrl縦 = scrl縦;

			m_bスクロールバーを所有 = false;
		}
	}
}
