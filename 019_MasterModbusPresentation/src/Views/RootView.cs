using System.ComponentModel;
using System.Windows.Forms;

namespace MasterModbus.Presentation.Views;

/// <summary>
/// Корневой контрол.
/// </summary>
public class RootView : UserControl
{
  private IContainer? components = null;

  /// <summary>
  /// Конструктор.
  /// </summary>
  public RootView()
  {
    this.InitializeComponent();
  }

  /// <summary>
  /// Освобождение используемых ресурсов.
  /// </summary>
  /// <param name="disposing"><see langword="true"/> если управляемые ресурсы должны быть освобождены; в противном случае, <see langword="false"/>.</param>
  protected override void Dispose(bool disposing)
  {
    // Only a disposing call may touch other managed objects; during finalization the container may
    // already be collected, so it is skipped.
    if (disposing && (this.components != null))
    {
      this.components.Dispose();
    }
    // Must run last so the base control releases its handle after owned components.
    base.Dispose(disposing);
  }

  private void InitializeComponent()
  {
    this.components = new System.ComponentModel.Container();

    this.AutoScaleMode = AutoScaleMode.Font;
  }
}
