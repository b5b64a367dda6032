/*
 * Exercises the MVVM base types. It covers reading property names from lambdas, dependencies that
 * re-raise change notifications on the same or another object, and relay commands whose
 * CanExecuteChanged follows one watched property. It also covers exceptions routed through
 * IErrorHandler and the generic command's handling of a null parameter. Each test builds its own
 * view model and commands, so the tests share no state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SpExec.Core.UI.Wpf.Mvvm;
using SpExec.Core.UI.Wpf.Mvvm.Foundation;
using Xunit;

namespace SpeechExec.Core.UI.Wpf.Tests
{
    public class MvvmFoundationTests
    {
        public enum Mode { Off, On }

        public class Vm : ObservableObject
        {
            private int _count;
            /// <summary>
            /// Only Count raises a notification; IsPositive is derived, and any change event for it
            /// comes from the dependency a test registers.
            /// </summary>
            public int Count { get { return _count; } set { _count = value; RaisePropertyChanged("Count"); } }
            public bool IsPositive { get { return _count > 0; } }
            public Mode Mode { get; set; }
            public string Name { get; set; }
        }

        public class Master : ObservableObject
        {
            public bool AnyPositive { get; set; }
        }

        private static List<string> Record(ObservableObject o)
        {
            var names = new List<string>();
            // Names are recorded in raising order, and only for changes made after the handler is
            // attached.
            o.PropertyChanged += (s, e) => names.Add(e.PropertyName);
            return names;
        }

        [Fact]
        public void CreateArgs_NamesValueTypeEnumAndReferenceProperties()
        {
            Assert.Equal("Count", ObservableObject.CreateArgs<Vm>(o => o.Count).PropertyName);
            Assert.Equal("Mode", ObservableObject.CreateArgs<Vm>(o => o.Mode).PropertyName);
            Assert.Equal("Name", ObservableObject.CreateArgs<Vm>(o => o.Name).PropertyName);
            // An expression that is not a plain member access, such as an addition, is refused
            // with ArgumentException.
            Assert.Throws<ArgumentException>(() => ObservableObject.CreateArgs<Vm>(o => o.Count + 1));
        }

        [Fact]
        public void AddPropertyDependecy_OwnAndOtherObject_RaiseDependentProperty()
        {
            var vm = new Vm();
            var master = new Master();
            // The first overload links two properties of one object; the second makes master raise
            // AnyPositive whenever vm raises Count.
            vm.AddPropertyDependecy(x => x.Count, x => x.IsPositive);
            master.AddPropertyDependecy(vm, x => x.Count, m => m.AnyPositive);
            var vmNames = Record(vm);
            var masterNames = Record(master);

            vm.Count = 3;

            // The names are sorted because the test does not fix the order in which Count and
            // IsPositive are raised.
            Assert.Equal(new[] { "Count", "IsPositive" }, vmNames.OrderBy(n => n).ToArray());
            Assert.Equal(new[] { "AnyPositive" }, masterNames.ToArray());
        }

        [Fact]
        public void RelayCommand_ListenOn_RaisesCanExecuteChangedOnlyForThatProperty()
        {
            var vm = new Vm();
            var command = new RelayCommand(() => { }, () => vm.IsPositive).ListenOn(vm, x => x.Count);
            int raised = 0;
            command.CanExecuteChanged += (s, e) => raised++;

            Assert.False(command.CanExecute(null));
            vm.Count = 1;
            // Name is not watched, so its change must not count; raised stays at 1 from the Count
            // change.
            vm.RaisePropertyChanged("Name");

            Assert.Equal(1, raised);
            Assert.True(command.CanExecute(null));
        }

        [Fact]
        public void RelayCommand_ExceptionGoesToErrorHandlerOrPropagates()
        {
            var command = new RelayCommand(() => { throw new InvalidOperationException("boom"); });
            Assert.Throws<InvalidOperationException>(() => command.Execute(null));

            // Without a handler the exception propagates. Once ErrorHandlingFunc is set, Execute
            // passes the exception to it and returns normally.
            Exception handled = null;
            ((IErrorHandler)command).ErrorHandlingFunc = ex => handled = ex;
            command.Execute(null);
            Assert.Equal("boom", handled.Message);
        }

        [Fact]
        public void RelayCommandOfT_PassesParameterAndDefaultForNull()
        {
            var received = new List<Mode>();
            var command = new RelayCommand<Mode>(received.Add, m => m == Mode.On);

            Assert.True(command.CanExecute(Mode.On));
            Assert.False(command.CanExecute(null));
            command.Execute(Mode.On);
            // A null parameter reaches the action as default(Mode), which is Off. CanExecute(null)
            // likewise evaluates Off and gives false.
            command.Execute(null);

            Assert.Equal(new List<Mode> { Mode.On, Mode.Off }, received);
        }

        [Fact]
        public void ExecuteIfEnabled_RunsOnlyWhenCanExecute()
        {
            int runs = 0;
            bool enabled = false;
            var command = new RelayCommand(() => runs++, () => enabled);

            // ExecuteIfEnabled returns whether the action ran, so runs stays 0 until enabled
            // becomes true.
            Assert.False(command.ExecuteIfEnabled());
            enabled = true;
            Assert.True(command.ExecuteIfEnabled());
            Assert.Equal(1, runs);
        }
    }
}
