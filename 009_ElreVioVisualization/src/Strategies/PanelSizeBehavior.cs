/*
 * Defines three layouts for the expert panel inside its parent: full height, collapsed or half
 * height. Only the half-height layout shows the splitter.
 */
using System.Windows.Forms;

namespace ElreVio.Visualization.Strategies {
  internal abstract class PanelSizeBehavior {
    protected readonly Control parent;
    protected readonly Control panelExpert;
    protected readonly Control splitter;

    /// <summary>
    /// Each call recomputes bounds from the parent's current size and padding, so it should run
    /// again after the parent resizes.
    /// </summary>
    internal abstract void Resize();

    protected PanelSizeBehavior(Control parent, Control panelExpert, Control splitter) {
      this.parent = parent;
      this.panelExpert = panelExpert;
      this.splitter = splitter;
    }
  }

  internal sealed class ExpertPanelMode : PanelSizeBehavior {
    internal ExpertPanelMode(Control parent, Control panelExpert, Control splitter) : base(parent, panelExpert, splitter) {
    }

    internal override void Resize() {
      splitter.Visible = false;
      // For a parent 800×600 with padding 10 on every side, the panel gets (10, 10, 780, 580).
      panelExpert.Bounds = new System.Drawing.Rectangle(parent.Padding.Left, parent.Padding.Top,
        parent.Width - parent.Padding.Horizontal, parent.Height - parent.Padding.Vertical);
    }
  }

  internal sealed class BasePanelMode : PanelSizeBehavior {
    internal BasePanelMode(Control parent, Control panelExpert, Control splitter) : base(parent, panelExpert, splitter) {
    }

    internal override void Resize() {
      splitter.Visible = false;
      // A zero height collapses the panel while keeping its width; with the same parent this gives
      // (10, 10, 780, 0).
      panelExpert.Bounds = new System.Drawing.Rectangle(parent.Padding.Left, parent.Padding.Top,
        parent.Width - parent.Padding.Horizontal, 0);
    }
  }

  internal sealed class CombiPanelMode : PanelSizeBehavior {
    public CombiPanelMode(Control parent, Control panelExpert, Control splitter) : base(parent, panelExpert, splitter) {
    }

    internal override void Resize() {
      splitter.Visible = true;
      // The height is half of the parent's full height with no padding subtracted, so the same
      // 800×600 parent gives (10, 10, 780, 300).
      panelExpert.Bounds = new System.Drawing.Rectangle(parent.Padding.Left, parent.Padding.Top,
        parent.Width - parent.Padding.Horizontal, parent.Height / 2);
    }
  }
}
