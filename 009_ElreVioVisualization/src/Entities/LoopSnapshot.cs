using System;
using System.Collections.Generic;
using System.Linq;

namespace ElreVio.Visualization.Entities;

/// <summary>
/// Представляет информацию о группе экранов.
/// </summary>
public sealed class LoopSnapshot
{
	/// <summary>
	/// Имя группы экранов.
	/// </summary>
    public string Name { get; }
    /// <summary>
    /// Описание группы экранов.
    /// </summary>
	public string Description { get; }
	/// <summary>
	/// Уникальный идентификатор документа.
	/// </summary>
    public Guid DocumentUId { get; }
    /// <summary>
    /// Массив, содержащий снимки экранов.
    /// </summary>
    public ScreenShapeSnapshot[] Screens { get; }
    public LoopSnapshot(string name, string description, Guid documentUId, IEnumerable<ScreenShapeSnapshot> screens) 
	{
		Name = name;
		Description = description;
		DocumentUId = documentUId;
		// The sequence is copied into an array at once, so later changes to the source do not
		// reach the snapshot; a null sequence throws.
		Screens = screens.ToArray();
    }
     
}
