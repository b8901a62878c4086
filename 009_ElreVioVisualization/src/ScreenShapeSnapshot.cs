using System;
using System.Drawing;

namespace ElreVio.Visualization
{
   /// <summary>
   /// Представляет объект, сохраняющий состояние <see cref="ScreenShape"/> и <see cref="ScreenshotShape"/> для создания их копии.
   /// </summary>
   public sealed class ScreenShapeSnapshot
   {
      /// <summary>
      /// Версия снимка.
      /// </summary>
      public int Version { get; }
      /// <summary>
      /// Уникальный идентификатор.
      /// </summary>
      public Guid UniqueId { get; }
      /// <summary>
      /// Снимок свойства, представляющий экран.
      /// </summary>
      public ScreenShapePropertySnapshot PropertySnapshot { get; }
      /// <summary>
      /// X-координата высшей точки фигуры.
      /// </summary>
      public float X { get; }
      /// <summary>
      /// Y-координата высшей точки фигуры.
      /// </summary>
      public float Y { get; }
      /// <summary>
      /// Ширина фигуры.
      /// </summary>
      public float Width { get; }
      /// <summary>
      /// Высота фигуры.
      /// </summary>
      public float Height { get; }
      /// <summary>
      /// Фоновый рисунок. Отсутствует в случае создания снимка фигуры, содержащий только графические примитивы.
      /// </summary>
      public Image Background { get; }

      #region Constructors

      /// <summary>
      /// Инициализирует новый экземпляр класса <see cref="ScreenShapeSnapshot"/>.
      /// </summary>
      /// <param name="version">Версия снимка.</param>
      /// <param name="uniqueId">Уникальный идентификатор.</param>
      /// <param name="propertySnapshot">Снимок свойства, представляющий экран.</param>
      /// <param name="x">X-координата высшей точки фигуры.</param>
      /// <param name="y">Y-координата высшей точки фигуры.</param>
      /// <param name="width">Ширина фигуры.</param>
      /// <param name="height">Высота фигуры.</param>
      /// <param name="documentContent">Фоновый рисунок.</param>
      public ScreenShapeSnapshot(int version, Guid uniqueId, ScreenShapePropertySnapshot propertySnapshot, float x, float y, float width, float height, Image documentContent)
      {
         // Stores the values unchanged. A null Background means the shape is rebuilt from
         // primitives only, without an image fill.
         Version = version;
         PropertySnapshot = propertySnapshot;
         X = x;
         Y = y;
         Width = width;
         Height = height;
         Background = documentContent;
         // UniqueId is copied to the restored shape so that its label can anchor to the same id.
         UniqueId = uniqueId;
      }

      #endregion // Constructors
   }
}
