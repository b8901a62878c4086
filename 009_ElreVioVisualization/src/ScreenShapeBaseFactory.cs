
namespace ElreVio.Visualization
{
   /// <summary>
   /// Представляет фабрику фигур экранов. Наследники класса реализуют определенный подход для создания фигуры экрана.
   /// </summary>
   public abstract class ScreenShapeBaseFactory
   {
      #region Methods

      /// <summary>
      /// Создает новую фигуру экрана, используя выбранный подход.
      /// </summary>
      /// <param name="screen">Экран, представленный фигурой.</param>
      /// <returns>Новая фигура экрана.</returns>
      internal abstract ScreenBaseShape Create(ScreenDevice screen);

      #endregion // Methods
   }
}
