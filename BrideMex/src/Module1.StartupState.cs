using System;
using System.Collections.Concurrent;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using std;

internal partial class Module1
{
    [FixedAddressValueType]
    internal static bool DefaultDomainInitializedPerProcess;

    [FixedAddressValueType]
    internal static bool DefaultDomainInitializedNative;

    [FixedAddressValueType]
    internal static bool IsDefaultDomain;

    [FixedAddressValueType]
    internal static bool InitializedNativeFromCCTOR;

    [FixedAddressValueType]
    internal static int ModuleInitialized;

    [FixedAddressValueType]
    internal static unsafe _Fac_node* _Fac_head;

    [FixedAddressValueType]
    internal static uint __exit_list_size;

    [FixedAddressValueType]
    internal static unsafe delegate*<void>* __onexitbegin_m;

    [FixedAddressValueType]
    internal static unsafe delegate*<void>* __onexitend_m;

    [FixedAddressValueType]
    internal static uint __native_dllmain_reason = uint.MaxValue;

    [FixedAddressValueType]
    internal static uint __native_vcclrit_reason = uint.MaxValue;

    [FixedAddressValueType]
    internal static __enative_startup_state __native_startup_state;

    // Lock objects of the C runtime's numbered locks (_Lockit_ctor/_Lockit_dtor), made on first use.
    private static readonly ConcurrentDictionary<int, object> crtLocks = new ConcurrentDictionary<int, object>();

    // True when the module has per-process managed state to set up.
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool DefaultDomain_HasPerProcess()
    {
        return true;
    }

    // True when the module has native code to start; the C runtime here is managed.
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool DefaultDomain_HasNative()
    {
        return false;
    }

    internal static void DefaultDomain_Initialize()
    {
        // Marks the default domain's per-process (DefaultDomainInitializedPerProcess) and native (DefaultDomainInitializedNative) start-up as done; InitializedNativeFromCCTOR records
        // that this module started the C runtime, so that _UninitializeDefaultDomain ends it.
        if (!DefaultDomain_NeedsInitialization())
        {
            return;
        }

        if (DefaultDomain_HasPerProcess())
        {
            DefaultDomainInitializedPerProcess = true;
        }

        if (DefaultDomain_HasNative() && !DefaultDomainInitializedNative)
        {
            if (__native_startup_state == __enative_startup_state.__uninitialized)
            {
                __native_startup_state = __enative_startup_state.__initialized;
                InitializedNativeFromCCTOR = true;
            }

            DefaultDomainInitializedNative = true;
        }
    }

    internal unsafe static void LanguageSupport_InitializeCore(CrtImplementationDetails.LanguageSupport* a)
    {
        // Runs the start-up steps in order; each leaves in the handle the message for its failure.
        IsDefaultDomain = AppDomain.CurrentDomain.IsDefaultAppDomain();
        DefaultAppDomainInitProgress = CrtImplementationDetails.Progress.State.Started;
        LanguageSupport_InitializeDefaultAppDomain(a);
        DefaultAppDomainInitProgress = CrtImplementationDetails.Progress.State.Finished;
        GcRoot_Assign((GcRoot*)(void*)a, "The C++ module failed to load during process initialization.\n");
        PerProcessInitProgress = CrtImplementationDetails.Progress.State.Started;
        _initatexit_m();
        PerProcessInitProgress = CrtImplementationDetails.Progress.State.Finished;
        GcRoot_Assign((GcRoot*)(void*)a, "The C++ module failed to load during appdomain initialization.\n");
        PerAppDomainInitProgress = CrtImplementationDetails.Progress.State.Started;
        _initatexit_app_domain();
        PerAppDomainInitProgress = CrtImplementationDetails.Progress.State.Finished;
        UnloadRegistrationProgress = CrtImplementationDetails.Progress.State.Started;
        LanguageSupport_InitializeUninitializer(a);
        UnloadRegistrationProgress = CrtImplementationDetails.Progress.State.Finished;
        ModuleInitialized = 1;
    }

    internal unsafe static void LanguageSupport_UninitializeDefaultDomain()
    {
        // The last module instance is gone: undo the default domain's start-up.
        _UninitializeDefaultDomain(null);
    }

    internal unsafe static void _app_exit_callback()
    {
        RunExitTable(ref __onexitbegin_app_domain, ref __onexitend_app_domain, ref __exit_list_size_app_domain);
    }

    internal unsafe static void _exit_callback()
    {
        RunExitTable(ref __onexitbegin_m, ref __onexitend_m, ref __exit_list_size);
    }

    // Calls the functions of an exit table (encoded begin and end) in reverse order of
    // registration, then frees the table and drops its reference to the lock object.
    private unsafe static void RunExitTable(ref delegate*<void>* begin, ref delegate*<void>* end, ref uint size)
    {
        if (size == 0)
        {
            return;
        }

        delegate*<void>* first = (delegate*<void>*)_decode_pointer(begin);
        delegate*<void>* last = (delegate*<void>*)_decode_pointer(end);
        try
        {
            while (--last >= first)
            {
                if (*last != null)
                {
                    (*last)();
                }
            }
        }
        finally
        {
            Marshal.FreeHGlobal((IntPtr)first);
            begin = end = null;
            size = 0;
            AtExitLock_RemoveRef();
        }
    }

    internal unsafe static int _atexit_m_appdomain(delegate*<void> pf)
    {
        // Appends pf to the app-domain exit table, doubling the table when it is full.
        bool locked = __global_lock();
        try
        {
            delegate*<void>* begin = (delegate*<void>*)_decode_pointer(__onexitbegin_app_domain);
            delegate*<void>* end = (delegate*<void>*)_decode_pointer(__onexitend_app_domain);
            uint count = (uint)(end - begin);
            if (count >= __exit_list_size_app_domain)
            {
                uint size = Math.Max(2 * count, 32u);
                begin = (delegate*<void>*)Marshal.ReAllocHGlobal((IntPtr)begin, (IntPtr)(size * sizeof(delegate*<void>))).ToPointer();
                __onexitbegin_app_domain = (delegate*<void>*)_encode_pointer(begin);
                __exit_list_size_app_domain = size;
                end = begin + count;
            }

            *end = pf;
            __onexitend_app_domain = (delegate*<void>*)_encode_pointer(end + 1);
            return 0;
        }
        catch (OutOfMemoryException)
        {
            return -1;
        }
        finally
        {
            if (locked)
            {
                __global_unlock();
            }
        }
    }

    internal unsafe static void FacNode_Destruct(_Fac_node* a)
    {
        // Drops the node's reference to its facet and frees the facet when that was the last one.
        delete(FacetDecref((locale.facet*)((int*)a)[1]));
    }

    internal unsafe static void AtExitLock_Set(object ModuleUninitialized)
    {
        if (AtExitLockHandle == null)
        {
            AtExitLockHandle = GCHandle.ToIntPtr(GCHandle.Alloc(ModuleUninitialized)).ToPointer();
        }
        else
        {
            GCHandle h = GCHandle.FromIntPtr((IntPtr)AtExitLockHandle);
            h.Target = ModuleUninitialized;
        }
    }

    internal unsafe static object AtExitLock_Get()
    {
        return AtExitLockHandle == null ? null : GCHandle.FromIntPtr((IntPtr)AtExitLockHandle).Target;
    }

    internal unsafe static void AtExitLock_Destruct()
    {
        if (AtExitLockHandle != null)
        {
            GCHandle.FromIntPtr((IntPtr)AtExitLockHandle).Free();
            AtExitLockHandle = null;
        }
    }

    internal static void ThrowModuleLoadException(string message, Exception innerException)
    {
        throw new TypeLoadException(message, innerException);
    }

    internal static void ThrowNestedModuleLoadException(Exception innerException, Exception cleanupException)
    {
        // The load failed and so did the cleanup after it: the load failure is the inner
        // exception, the cleanup failure (if known) is kept in Data.
        var ex = new TypeLoadException("The C++ module failed to load, and the cleanup after the failure failed too.\n", innerException);
        ex.Data["CleanupException"] = cleanupException;
        throw ex;
    }

    internal static void RegisterModuleUninitializer(EventHandler handler)
    {
        // LanguageSupport_DomainUnload runs once whichever event comes first.
        AppDomain.CurrentDomain.DomainUnload += handler;
        AppDomain.CurrentDomain.ProcessExit += handler;
    }

    internal static void _Lockit_ctor(int item)
    {
        Monitor.Enter(crtLocks.GetOrAdd(item, _ => new object()));
    }

    internal static void _Lockit_dtor(int item)
    {
        Monitor.Exit(crtLocks[item]);
    }
}
