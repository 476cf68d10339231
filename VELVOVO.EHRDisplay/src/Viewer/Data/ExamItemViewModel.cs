/*
 * Groups one entity's series under its display name and turns each series into a thumbnail item,
 * so an exam list can show them together.
 */
using VELVOVO.EHRDisplay.Common;
using System.Collections.ObjectModel;

namespace VELVOVO.EHRDisplay.Viewer.Data
{
    public class ExamItemViewModel
    {
        #region Fields

        private string _ExamDescription;
        private ObservableCollection<AbstractItemViewModel> _AbstractItemCollection;

        #endregion
        #region Properties

        public string ExamDescription
        {
            get { return _ExamDescription; }
            set { _ExamDescription = value; }
        }
        public ObservableCollection<AbstractItemViewModel> AbstractItemCollection
        {
            get { return _AbstractItemCollection; }
            private set { _AbstractItemCollection = value; }
        }

        #endregion

        /// <summary>
        /// Entity must not be null and must have a series collection. Items are added in the
        /// collection's order, and any thumbnail error is swallowed inside each item.
        /// </summary>
        public ExamItemViewModel(EHREntityDescriptor Entity)
        {
            AbstractItemCollection = new ObservableCollection<AbstractItemViewModel>();

            ExamDescription = Entity.DisplayName;

            foreach(SeriesDescriptor series in Entity.SeriesCollection)
            {
                AbstractItemViewModel vm = new AbstractItemViewModel(Entity, series);
                AbstractItemCollection.Add(vm);
            }
        }
    }
}
