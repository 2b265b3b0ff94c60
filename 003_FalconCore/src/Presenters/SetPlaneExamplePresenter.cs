/*
 * Presenter that holds a set-plane example view passed in at construction; ShowView forwards to
 * the view, and Parameters is stored but not read here.
 */
using Falcon.Core.Interfaces;
using Falcon.Core.Interfaces.View;

namespace Falcon.Core.Presenters
{
    public class SetPlaneExamplePresenter : IPresenter<ISetPlaneExample>
    {
        public SetPlaneExamplePresenter(ISetPlaneExample example)
        {
            View = example;
        }

        public ISetPlaneExample View { get; private set; }
        public object Parameters { get; set; }
        public void ShowView()
        {
            View.ShowView();
        }
    }
}
