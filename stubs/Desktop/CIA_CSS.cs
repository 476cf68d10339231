/*
 * Stand-in for the records desktop's session library (CIA_CSS): the server object, its session
 * and the session event sink, with the members the plug-in and RenbeLia call. The desktop's own
 * session object (Session in VCInit.cs) implements ICSS_Session.
 */
using System;

namespace CIA_CSS
{
	/// <summary>The desktop's server object; its Session is the running desktop session.</summary>
	public interface CSS_Server
	{
		ICSS_Session Session { get; }
	}

	/// <summary>The desktop session: RPCs to the server, named parameters, local events and services.</summary>
	public interface ICSS_Session
	{
		/// <summary>Named parameter passed with the next RPC.</summary>
		string this[string Name] { get; set; }

		/// <summary>Server's current date and time.</summary>
		DateTime HostDateTime { get; }

		/// <summary>Calls an RPC and returns its reply lines joined with CRLF.</summary>
		string CallRPCText(string RPCName, object Param);

		/// <summary>Calls an RPC that returns a list; its lines come back joined with CRLF.</summary>
		string CallRPCList(string RPCName, object Param);

		/// <summary>Aborts an outstanding asynchronous RPC.</summary>
		void CallRPCAbort(int Handle);

		/// <summary>Registers Sink (an ICSS_SessionEvents) for events of EventType.</summary>
		void EventSubscribe(string EventType, object Sink);

		/// <summary>Fires an event to this desktop's subscribers.</summary>
		void EventFireLocal(string EventType, string EventStub);

		/// <summary>Returns the desktop service registered under ProgID, or null.</summary>
		object FindServiceByProgID(string ProgID);
	}

	/// <summary>Sink for session events and asynchronous RPC replies.</summary>
	public interface ICSS_SessionEvents
	{
		void RPCCallback(int Handle, string Data);
		void RPCCallbackError(int Handle, int ErrorCode, string ErrorText);
		void EventCallback(string EventType, string EventStub);
	}
}
