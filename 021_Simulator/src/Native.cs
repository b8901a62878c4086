/*
 * Exposes the native PID and valve-PID simulation routines, choosing at each call between the x86
 * and x64 library builds by process bitness. Each public wrapper forwards its arguments unchanged
 * and returns the native float result.
 */
using System;
using System.Runtime.InteropServices;

namespace Simulator
{
    public static class Native
    {
        /// <summary>
        /// Both builds export the same entry point names, so the 32 and 64 suffixes give each
        /// import a distinct managed name.
        /// </summary>
        [DllImport("DeviceInternalFunctions_x86.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "SimulatePid")]
        private static extern unsafe float SimulatePid32(void* instanceMemory, void** parameters, float pv, float sp, byte enablePid, byte firstRun, uint cTime);
        [DllImport("DeviceInternalFunctions_x64.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "SimulatePid")]
        private static extern unsafe float SimulatePid64(void* instanceMemory, void** parameters, float pv, float sp, byte enablePid, byte firstRun, uint cTime);
        [DllImport("DeviceInternalFunctions_x86.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "SimulatePidValve")]
        private static extern unsafe float SimulatePidValve32(void* instanceMemory, void** parameters, float pv, float sp, byte enablePid, byte firstRun, uint cTime);
        [DllImport("DeviceInternalFunctions_x64.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "SimulatePidValve")]
        private static extern unsafe float SimulatePidValve64(void* instanceMemory, void** parameters, float pv, float sp, byte enablePid, byte firstRun, uint cTime);

        /// <summary>
        /// The pointers are passed through unchecked, so the caller must keep the memory they
        /// reference valid for the whole call.
        /// </summary>
        public static unsafe float SimulatePid(void* instanceMemory, void** parameters, float pv, float sp, byte enablePid, byte firstRun, uint cTime)
        {
            // A 32-bit process only calls the x86 import, and DllImport loads a library on first
            // call, so the x64 DLL is never loaded there.
            if (!Environment.Is64BitProcess)
                return SimulatePid32(instanceMemory, parameters, pv, sp, enablePid, firstRun, cTime);
            return SimulatePid64(instanceMemory, parameters, pv, sp, enablePid, firstRun, cTime);
        }

        /// <summary>
        /// Same bitness dispatch as SimulatePid, bound to the SimulatePidValve export.
        /// </summary>
        public static unsafe float SimulatePidValve(void* instanceMemory, void** parameters, float pv, float sp, byte enablePid, byte firstRun, uint cTime)
        {
            if (!Environment.Is64BitProcess)
                return SimulatePidValve32(instanceMemory, parameters, pv, sp, enablePid, firstRun, cTime);
            return SimulatePidValve64(instanceMemory, parameters, pv, sp, enablePid, firstRun, cTime);
        }
    }
}
