// Stand-in for Nevron's notification of a light item (selection, double click, expansion, drag).
namespace Nevron.UI.WinForm.Controls
{
    public class NLightUIItemNotifyData
    {
        public NLightUIItemNotifyData(NLightUIItem sender, LightUINotifyCode notifyCode)
        {
            Sender = sender;
            NotifyCode = notifyCode;
        }

        public NLightUIItemNotifyData(NLightUIItem sender, ELightUINotifyData data)
            : this(sender, data == ELightUINotifyData.SelectionChanged ? LightUINotifyCode.SelectionChanged : LightUINotifyCode.None)
        {
        }

        public NLightUIItem Sender { get; }

        public LightUINotifyCode NotifyCode { get; }

        /// <summary>Set by a handler to refuse what is notified (a drag).</summary>
        public bool Handled { get; set; }
    }
}
