/*
 * Adds a Delete command to the context menu chain when the element is a ScreenBaseShape. Clicking
 * it removes the selected screen shapes through the LoopDrawingView; other elements add nothing
 * here.
 */
using System.Collections.Generic;
using ElreVio.Visualization.Properties;
using Nevron.Dom;
using Nevron.UI.WinForm.Controls;
using Owen.ExternalInterfaces;

namespace ElreVio.Visualization.Factories
{
    internal sealed class ScreenViewModelDeleteCommandFactory(LoopDrawingView loopView, ContextCommandsFactory nextFactory = null) : ContextCommandsFactory(nextFactory)
    {
        private readonly LoopDrawingView _loopView = loopView;

      
        protected override IEnumerable<NCommand> GetContextCommands(INElement element)
        {
            if (!(element is ScreenBaseShape))
                yield break;

            var deleteCommandProperties = new NCommandProperties { 
                Text = Resources.String27, 
                ImageInfo = { 
                    Image = Owen.ExternalInterfaces.Properties.Resources.Delete_16 
                }
            };
            // Unlike DeleteCommandsFactory, a new command and click handler are created on every
            // request rather than cached.
            var deleteCommand = new NCommand(deleteCommandProperties);
            deleteCommand.Click += (a, b) => _loopView.RemoveSelectedScreenShapes();
            
            yield return deleteCommand;
        }
    }
}
