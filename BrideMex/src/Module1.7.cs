using System;
using System.Collections.Concurrent;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using std;

internal partial class Module1
{
    [FixedAddressValueType]
    internal static bool lz;

    [FixedAddressValueType]
    internal static bool mb;

    [FixedAddressValueType]
    internal static bool ma;

    [FixedAddressValueType]
    internal static bool mk;

    [FixedAddressValueType]
    internal static int lr;

    [FixedAddressValueType]
    internal static unsafe _Fac_node* og;

    [FixedAddressValueType]
    internal static uint pu;

    [FixedAddressValueType]
    internal static unsafe delegate*<void>* pv;

    [FixedAddressValueType]
    internal static unsafe delegate*<void>* pw;

    [FixedAddressValueType]
    internal static uint __native_dllmain_reason = uint.MaxValue;

    [FixedAddressValueType]
    internal static uint __native_vcclrit_reason = uint.MaxValue;

    [FixedAddressValueType]
    internal static __enative_startup_state __native_startup_state;

    // Lock objects of the C runtime's numbered locks (cag/cah), made on first use.
    private static readonly ConcurrentDictionary<int, object> crtLocks = new ConcurrentDictionary<int, object>();

    // True when the module has per-process managed state to set up.
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool aiw()
    {
        return true;
    }

    // True when the module has native code to start; the C runtime here is managed.
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool aix()
    {
        return false;
    }

    internal static void aja()
    {
        // Marks the default domain's per-process (lz) and native (mb) start-up as done; mk records
        // that this module started the C runtime, so that ajq ends it.
        if (!aiy())
        {
            return;
        }

        if (aiw())
        {
            lz = true;
        }

        if (aix() && !mb)
        {
            if (__native_startup_state == __enative_startup_state.__uninitialized)
            {
                __native_startup_state = __enative_startup_state.__initialized;
                mk = true;
            }

            mb = true;
        }
    }

    internal unsafe static void ajo(f.LanguageSupport* a)
    {
        // Runs the start-up steps in order; each leaves in the handle the message for its failure.
        ma = AppDomain.CurrentDomain.IsDefaultAppDomain();
        firstState = f.Progress.State.Started;
        ajj(a);
        firstState = f.Progress.State.Finished;
        ajz((i*)(void*)a, "The C++ module failed to load during process initialization.\n");
        secondState = f.Progress.State.Started;
        _initatexit_m();
        secondState = f.Progress.State.Finished;
        ajz((i*)(void*)a, "The C++ module failed to load during appdomain initialization.\n");
        thirdState = f.Progress.State.Started;
        _initatexit_app_domain();
        thirdState = f.Progress.State.Finished;
        fourthState = f.Progress.State.Started;
        ajn(a);
        fourthState = f.Progress.State.Finished;
        lr = 1;
    }

    internal unsafe static void ajr()
    {
        // The last module instance is gone: undo the default domain's start-up.
        ajq(null);
    }

    internal unsafe static void _app_exit_callback()
    {
        RunExitTable(ref __onexitbegin_app_domain, ref __onexitend_app_domain, ref __exit_list_size_app_domain);
    }

    internal unsafe static void _exit_callback()
    {
        RunExitTable(ref pv, ref pw, ref pu);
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
            alg();
        }
    }

    internal unsafe static int _atexit_m_appdomain(delegate*<void> pf)
    {
        // Appends pf to the app-domain exit table, doubling the table when it is full.
        bool locked = alj();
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
                alk();
            }
        }
    }

    internal unsafe static void aku(_Fac_node* a)
    {
        // Drops the node's reference to its facet and frees the facet when that was the last one.
        delete(FacetDecref((locale.facet*)((int*)a)[1]));
    }

    internal unsafe static void alb(object value)
    {
        if (handle == null)
        {
            handle = GCHandle.ToIntPtr(GCHandle.Alloc(value)).ToPointer();
        }
        else
        {
            GCHandle h = GCHandle.FromIntPtr((IntPtr)handle);
            h.Target = value;
        }
    }

    internal unsafe static object alc()
    {
        return handle == null ? null : GCHandle.FromIntPtr((IntPtr)handle).Target;
    }

    internal unsafe static void ald()
    {
        if (handle != null)
        {
            GCHandle.FromIntPtr((IntPtr)handle).Free();
            handle = null;
        }
    }

    internal static void bzw(string message, Exception innerException)
    {
        throw new TypeLoadException(message, innerException);
    }

    internal static void bzy(Exception innerException, Exception cleanupException)
    {
        // The load failed and so did the cleanup after it: the load failure is the inner
        // exception, the cleanup failure (if known) is kept in Data.
        var ex = new TypeLoadException("The C++ module failed to load, and the cleanup after the failure failed too.\n", innerException);
        ex.Data["CleanupException"] = cleanupException;
        throw ex;
    }

    internal static void bzz(EventHandler handler)
    {
        // ajs runs once whichever event comes first.
        AppDomain.CurrentDomain.DomainUnload += handler;
        AppDomain.CurrentDomain.ProcessExit += handler;
    }

    internal static void cag(int item)
    {
        Monitor.Enter(crtLocks.GetOrAdd(item, _ => new object()));
    }

    internal static void cah(int item)
    {
        Monitor.Exit(crtLocks[item]);
    }
}
