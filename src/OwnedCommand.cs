/*
 * Commands tied to an owner object, plus a composite that runs many of them as one. The composite
 * can execute only when every member can. It runs a BeforeExecute gate, then each member in
 * insertion order, then AfterExecute, and reports exceptions instead of rethrowing them.
 */
using System.Collections.Generic;
using System.Linq;
using System;

namespace ContentExplorer
{
    public abstract class OwnedCommand : Command
    {
        public OwnedCommand(object owner)
        {
            Owner = owner;
        }

        public object Owner { get; }

        /// <summary>
        /// The WPF parameter is discarded; any state comes from Owner instead.
        /// </summary>
        public sealed override bool CanExecute(object parameter)
        {
            return CanExecute();
        }

        public sealed override void Execute(object parameter)
        {
            Execute();
        }

        public abstract bool CanExecute();
        public abstract void Execute();
    }

    public abstract class OwnedCommand<TOwner> : OwnedCommand
    {
        public OwnedCommand(TOwner owner) : base(owner)
        {
        }

        public TOwner TypedOwner => (TOwner)Owner;
    }

    public class OwnedCommandCollection : Command
    {
        protected List<OwnedCommand> Commands = new List<OwnedCommand>();
        /// <summary>
        /// Evaluated on each enumeration, so hooks see the current command list.
        /// </summary>
        protected IEnumerable<object> Owners => Commands.Select(x => x.Owner);

        public override string CanNotExecuteReason
        {
            // Joins the non-empty reasons of all members, one per line; the setter ignores
            // assignments so the text always comes from the members.
            get => string.Join(Environment.NewLine, Commands.Where(x => !string.IsNullOrEmpty(x.CanNotExecuteReason)).Select(x => x.CanNotExecuteReason));
            set { }
        }

        public void AddRange(params OwnedCommand[] commands)
        {
            Commands.AddRange(commands);
        }

        protected virtual bool BeforeExecute(IEnumerable<object> owners)
        {
            return true;
        }

        protected virtual void AfterExecute(IEnumerable<object> owners)
        {
        }

        public sealed override bool CanExecute(object parameter)
        {
            return CanExecute();
        }

        public sealed override void Execute(object parameter)
        {
            // An exception from the gate, a member or AfterExecute is reported; members after a
            // throwing one do not run.
            try
            {
                Execute();
            }
            catch (Exception ex)
            {
                ExceptionHelper.ReportException(ex);
            }
        }

        public bool CanExecute()
        {
            // Stops at the first member that cannot execute; an empty collection can always
            // execute.
            foreach (OwnedCommand command in Commands)
            {
                if (!command.CanExecute())
                {
                    return false;
                }
            }

            return true;
        }

        public void Execute()
        {
            // Returning false skips every member and AfterExecute.
            if (!BeforeExecute(Owners))
            {
                return;
            }

            foreach (OwnedCommand command in Commands)
            {
                command.Execute();
            }

            AfterExecute(Owners);
        }
    }

    public class OwnedCommandCollection<TOwner> : OwnedCommandCollection
    {
        public OwnedCommandCollection() : base()
        {
            Commands = new List<OwnedCommand>();
        }

        public IEnumerable<TOwner> TypedOwners => Owners.Where(x => x is TOwner).Select(x => (TOwner)x);

        public void AddRange(params OwnedCommand<TOwner>[] commands)
        {
            Commands.AddRange(commands);
        }

        protected virtual bool BeforeExecute(IEnumerable<TOwner> owners)
        {
            return true;
        }

        protected sealed override bool BeforeExecute(IEnumerable<object> owners)
        {
            // Each owner is cast lazily. An owner that is not TOwner, added through the untyped
            // AddRange, throws when the hook enumerates; TypedOwners filters such owners out
            // instead.
            return BeforeExecute(owners.Select(x => (TOwner)x));
        }

        protected virtual void AfterExecute(IEnumerable<TOwner> owners)
        {
        }

        protected override void AfterExecute(IEnumerable<object> owners)
        {
            AfterExecute(owners.Select(x => (TOwner)x));
        }
    }
}
