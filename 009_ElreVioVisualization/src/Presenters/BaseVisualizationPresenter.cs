/*
 * Abstract base for visualization editor presenters. Subclasses supply a title, the WinForms
 * control to display and optional toolbar commands, while the base keeps the host contract given
 * at construction.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using MVP;
using Nevron.UI.WinForm.Controls;
using Owen.ExternalInterfaces;

namespace ElreVio.Visualization.Presenters
{
	public abstract class BaseVisualizationPresenter : BaseViewModel
	{
		public abstract string Title { get; }
		protected IHostContract _host;
		public IHostContract Host
		{
			get
			{
				return _host;
			}
		}
		/// <summary>
		/// Leaves _host null; only the other constructor rejects a null host.
		/// </summary>
		protected BaseVisualizationPresenter()
		{
		}
		protected BaseVisualizationPresenter(IHostContract host)
		{
			if (host == null)
			{
				throw new ArgumentNullException(nameof(host));
			}
			_host = host;
		}
		internal abstract Control GetContent();
		/// <summary>
		/// Yields nothing by default; an override can append these results after its own commands.
		/// </summary>
		internal virtual IEnumerable<NCommand> GetToolbarCommands()
		{
			yield break;
		}
	}
}
