/*
 * Base for view models: supplies change notification, a shared data model and stock adjustment.
 * The model is one static instance for all view models, so Dispose on any of them disposes it for
 * every other.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using InformacniSystemBak.Annotations;

namespace InformacniSystemBak.ViewModel
{
    public abstract class ObchodViewModel : INotifyPropertyChanged, IDisposable
    {
        private static ObchodModel _data = new ObchodModel();

        protected ObchodViewModel()
        {
            Auth = new AutentifikaceZamestnanec();
        }


        protected static ObchodModel Data
        {
            get { return _data; }
        }


        public AutentifikaceZamestnanec Auth { get; set; }


        // Create the OnPropertyChanged method to raise the event 
        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // Copying the delegate first means a handler removed between the check and the call
            // cannot turn it null mid-invocation.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }

        protected virtual void NotifyPropertyChangedAll(object inObject)
        {
            // Every public property of the object's runtime type is announced by name, whether or
            // not it changed.
            System.Reflection.PropertyInfo[] listPropertyInfo = inObject.GetType().GetProperties();
            foreach (var prop in listPropertyInfo)
            {
                OnPropertyChanged(prop.Name);
            }
        }

        /// <summary>
        /// Changes the goods' stock by the given pieces (negative to take) and shows the new count.
        /// </summary>
        protected static void ZmenSklad(Zbozi zbozi, int kusu)
        {
            // E.g. ks of 10 with kusu of -3 leaves 7.
            zbozi.ks += kusu;
            zbozi.OnPropertyChanged("ks");
        }

        protected virtual void Refresh()
        {
            NotifyPropertyChangedAll(this);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public void Dispose()
        {
            _data.Dispose();
        }
    }
}
