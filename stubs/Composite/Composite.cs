// Stand-in for Prism 2 (Microsoft.Practices.Composite), which no registry serves: only the members
// that the Phone module calls, with the plain region manager and region that a host registers.
using System;
using System.Collections.Generic;
using System.Windows.Input;

namespace Microsoft.Practices.Composite.Modularity
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ModuleAttribute : Attribute
    {
        public string ModuleName { get; set; }
    }

    public interface IModule
    {
        void Initialize();
    }
}

namespace Microsoft.Practices.Composite.Regions
{
    public interface IRegion
    {
        void Add(object view, string viewName);
    }

    public interface IRegionManager
    {
        IDictionary<string, IRegion> Regions { get; }
    }

    public class Region : IRegion
    {
        public IDictionary<string, object> Views { get; } = new Dictionary<string, object>();

        public void Add(object view, string viewName)
        {
            Views.Add(viewName, view);
        }
    }

    public class RegionManager : IRegionManager
    {
        public IDictionary<string, IRegion> Regions { get; } = new Dictionary<string, IRegion>();
    }
}

namespace Microsoft.Practices.Composite.Presentation.Commands
{
    public class DelegateCommand<T> : ICommand
    {
        readonly Action<T> execute;
        readonly Func<T, bool> canExecute;

        public DelegateCommand(Action<T> execute, Func<T, bool> canExecute)
        {
            this.execute = execute;
            this.canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            // In this stub a null canExecute throws here, whereas Prism's DelegateCommand reports
            // such a command as always executable.
            return canExecute((T)parameter);
        }

        public void Execute(object parameter)
        {
            execute((T)parameter);
        }

        public void RaiseCanExecuteChanged()
        {
            EventHandler handler = CanExecuteChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }
    }
}
