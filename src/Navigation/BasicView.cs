/*
 * Base for navigation views: Initialize and Remove are hooks the mediators call on register and on
 * removal, and ChangeView posts the target view id on the view's own dispatcher.
 */
using strange.extensions.mediation.impl;

namespace Navigation
{
    public class BasicView : EventView
    {
        public virtual void Initialize() {}

        public virtual void Remove() {}

        public void ChangeView(string viewName)
        {
            dispatcher.Dispatch(NavigationEvent.CHANGE_VIEW, viewName);
        }
    }
}
