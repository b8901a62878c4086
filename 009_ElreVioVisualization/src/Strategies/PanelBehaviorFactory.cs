/*
 * Creates the three panel layout behaviours on first request and caches them, all sharing the same
 * parent, expert panel and splitter controls.
 */
using System.Windows.Forms;

namespace ElreVio.Visualization.Strategies {
  internal sealed class PanelBehaviorFactory {
    private readonly Control parent;
    private readonly Control panelExpert;
    private readonly Control splitter;

    private PanelSizeBehavior expertBehavior;
    private PanelSizeBehavior baseBehavior;
    private PanelSizeBehavior combiBehavior;

    internal PanelBehaviorFactory(Control parent, Control panelExpert, Control splitter) {
      this.parent = parent;
      this.panelExpert = panelExpert;
      this.splitter = splitter;
    }

    internal PanelSizeBehavior GetExpertBehavior() {
      // The ?? assignment creates the behaviour once, so later calls return the same instance.
      return expertBehavior ?? (expertBehavior = new ExpertPanelMode(parent, panelExpert, splitter));
    }

    internal PanelSizeBehavior GetBaseBehavior() {
      return baseBehavior ?? (baseBehavior = new BasePanelMode(parent, panelExpert, splitter));
    }

    internal PanelSizeBehavior GetCombiBehavior() {
      return combiBehavior ?? (combiBehavior = new CombiPanelMode(parent, panelExpert, splitter));
    }


  }
}
