using System;namespace ElreVio.Visualization.Presenters{internal abstract class BaseVisualizationSimulateController{protected BaseVisualizationSimulateController(){}}}
