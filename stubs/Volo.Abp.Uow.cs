// Stand-in for the ABP package Volo.Abp.Uow, which the package registry here does not serve:
// only the members that the project calls, with no database behind a unit of work.
using System;
using System.Threading;
using System.Threading.Tasks;
using Volo.Abp.DependencyInjection;

namespace Volo.Abp.Uow
{
    public interface IUnitOfWork : IDisposable
    {
        Task SaveChangesAsync();

        Task CompleteAsync();
    }

    public interface IUnitOfWorkManager
    {
        IUnitOfWork Current { get; }

        IUnitOfWork Begin();
    }

    /// <summary>
    /// Current is the innermost unit begun, in this async flow, and not yet disposed.
    /// </summary>
    public class UnitOfWorkManager : IUnitOfWorkManager, ISingletonDependency
    {
        private readonly AsyncLocal<UnitOfWork> _current = new AsyncLocal<UnitOfWork>();

        public IUnitOfWork Current => _current.Value;

        public IUnitOfWork Begin()
        {
            var unitOfWork = new UnitOfWork(this, _current.Value);
            _current.Value = unitOfWork;
            return unitOfWork;
        }

        private class UnitOfWork : IUnitOfWork
        {
            private readonly UnitOfWorkManager _manager;
            private readonly UnitOfWork _outer;

            public UnitOfWork(UnitOfWorkManager manager, UnitOfWork outer)
            {
                _manager = manager;
                _outer = outer;
            }

            public Task SaveChangesAsync() => Task.CompletedTask;

            public Task CompleteAsync() => Task.CompletedTask;

            public void Dispose()
            {
                _manager._current.Value = _outer;
            }
        }
    }
}
