// Stand-in for the instrument SDK: the sensor and interface-provider contracts that SampleAppCE calls.
namespace Brimeto.Ssi
{
    using System;
    using System.Collections.Generic;
    using Brimeto.Ssi.Connection;
    using Brimeto.Ssi.Interfaces;

    /// <summary>Hands out the interfaces an instrument supports; null for one it doesn't.</summary>
    public interface ISsiInterfaceProvider
    {
        T GetInterface<T>() where T : class, ISsiInterface;

        T GetInterface<T>(InterfaceType<T> interfaceType) where T : class, ISsiInterface;
    }

    /// <summary>Names an interface for the GetInterface overload that takes one.</summary>
    public class InterfaceType<T> where T : class, ISsiInterface
    {
        public InterfaceType(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    /// <summary>One instrument, created by a driver, that can be connected and asked for interfaces.</summary>
    public interface ISensor : ISsiInterfaceProvider, IDisposable
    {
        event EventHandler<ConnectionStateChangedEventArgs> ConnectionStateChanged;

        ConnectionState ConnectionState { get; }

        IList<ConnectionType> ListSupportedConnectionTypes();

        IList<DisconnectMode> ListSupportedDisconnectModes();

        bool IsSupported(ConnectionType connectionType, ConnectionParameterType parameterType);

        IConnectionParameter CreateConnectionParameter(ConnectionParameterType parameterType);

        IAsyncResult BeginConnect(ConnectionSettings settings, AsyncCallback callback);

        void EndConnect(IAsyncResult asyncResult);

        IAsyncResult BeginCancelConnect(AsyncCallback callback);

        void EndCancelConnect(IAsyncResult asyncResult);

        IAsyncResult BeginDisconnect(DisconnectMode mode, AsyncCallback callback);

        void EndDisconnect(IAsyncResult asyncResult);
    }

    /// <summary>A way of ending a connection that a sensor offers.</summary>
    public class DisconnectMode
    {
        public DisconnectMode(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public override string ToString() => Name;
    }
}

namespace Brimeto.Ssi.Interfaces
{
    /// <summary>Marks every interface that a sensor can hand out.</summary>
    public interface ISsiInterface
    {
    }
}
