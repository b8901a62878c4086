using ElreVio.Visualization.ApplicationLayer;
using ElreVio.Visualization.Domain;
using Owen.ExternalInterfaces;
using Owen.General;
using Owen.General.Interfaces;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Nevron.UI.WinForm.Controls;

namespace ElreVio.Visualization
{
    /// <summary>
    /// Предоставляет интерфейс для презентера менеджера экранов визуализации.
    /// </summary>
    public interface IScreensManagerPresenter : IShowingMessage
    {
        /// <summary>
        /// Получить отображение коллекции элементов визуализации.
        /// </summary>
        List<Control> VisualizationItemView { get; }

        /// <summary>
        /// Получить отображение окна свойств элемента визуализации.
        /// </summary>
        Control PropertyView { get; }

        /// <summary>
        /// Получить размещённые узлы в сервисе визуализации
        /// </summary>
        /// <returns></returns>
        IEnumerable<ITreeNodeDescription> GetTreeNodeDescriptions();

        /// <summary>
        /// Сериализовать данные менеджера.
        /// </summary>
        IEnumerable<byte> Serialize(ISerializeCommandProcessor commandProcessor);

        /// <summary>
        /// Десериализовать данные менеджера.
        /// </summary>
        void Deserialize(IEnumerable<byte> data, IDeserializeCommandProcessor commandProcessor);

        /// <summary>
        /// Выполнить анализ визуализации.
        /// </summary>
        IVisualObject AnaliseVisualization(IBuilderFacade buildingFacade);

        /// <summary>
        /// Получить размер выделяемый под данные для визуализации.
        /// </summary>
        int GetAllocatedSize(ICollection<byte> visualizationData, ICollection<byte> constantData);

        /// <summary>
        /// Выполняет наполнение панели инструментов.
        /// </summary>
        /// <param name="commandCollection"></param>
        void FillInToolbar(NCommandCollection commandCollection);

        /// <summary>
        /// Выполняет сброс данных.
        /// </summary>
        void ResetData();

        /// <summary>
        /// Показывает страницу по умолчанию.
        /// </summary>
        void ShowDefaultPage();

        /// <summary>
        /// Инициализировать дерево представления
        /// </summary>
        void InitializeTreeView();

        /// <summary>
        /// Получить действия для обновления представления.
        /// </summary>
        /// <returns></returns>
        IEnumerable<Action> GetUpdateCommandActions();

        /// <summary>
        /// Обработчик события для нажатия кнопки мыши в дереве .
        /// </summary>
        /// <param name="treeNode">Узел дерева.</param>
        /// <param name="e">Данные события.</param>
        void OnTreeNodeMouseDown(NTreeNode treeNode, MouseEventArgs e);

        /// <summary>
        /// Обработчик события для нажатия кнопки мыши в дереве .
        /// </summary>
        /// <param name="data">Данные события.</param>
        void OnTreeViewItemNotify(NLightUIItemNotifyData data);

        /// <summary>
        /// Срабатывает при перетаскивании
        /// </summary>
        /// <param name="node"></param>
        /// <param name="e"></param>
        void OnTreeNodeItemDrag(NTreeNode node, NLightUIItemDragDropEventArgs e);

        /// <summary>
        /// Срабатывает при попадании объекта перетаскивания
        /// </summary>
        /// <param name="e"></param>
        void OnTreeViewItemDragDroping(ActionEventArgs<NLightUIItemDragDropEventArgs> e);

        /// <summary>
        /// Срабатывает при смене фона дерева
        /// </summary>
        void OnTreeViewBackColorChanged();

        /// <summary>
        /// Срабатывает при нажатии клавиш
        /// </summary>
        /// <param name="e"></param>
        void OnTreeViewKeyDown(KeyEventArgs e);

        /// <summary>
        /// Lays out the help label again.
        /// </summary>
        void CorrectHelpLabelLayout();
    }

}
