/*
 * Holds a Pr200SimulateController to stand behind the IPr200SimulateHost interface. Starting or
 * stopping simulation through this host throws NotSupportedException.
 */
using System;
using ElreVio.Visualization.Presenters;
using Owen.ExternalInterfaces.Interfaces;

namespace ElreVio.Visualization.Helper {
  internal sealed class Pr200SimulateHost : IPr200SimulateHost {
    private readonly Pr200SimulateController _simulateController;

    internal Pr200SimulateHost(Pr200SimulateController simulateController) {
      _simulateController = simulateController;
    }

    /// <summary>
    /// Callers must not rely on this host to stop or start simulation, because both calls throw.
    /// </summary>
    public void StopSimulate() {
      throw new NotSupportedException();
    }

    public void StartSimulate() {
      throw new NotSupportedException();
    }
  }
}
