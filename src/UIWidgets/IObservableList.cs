/*
 * An IList with three change events and IDisposable, plus BeginUpdate and EndUpdate calls.
 */
using System;
using System.Collections.Generic;

namespace UIWidgets
{
    public interface IObservableList<T> : IList<T>, IObservable, ICollectionChanged, ICollectionItemChanged, IDisposable
    {
        void BeginUpdate();

        void EndUpdate();
    }
}
