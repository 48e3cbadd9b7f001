using System.Collections.Generic;
using RaltaLor.Model;

namespace RaltaLor.FormatItem
{
  /// <summary>
  /// Node in the rule tree; only conditional-if items get true and false branches, all others are
  /// leaves.
  /// </summary>
  public class FormatItemTreeNode
  {

    #region Constructors
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="formatItem"></param>
    public FormatItemTreeNode(IFormatItem formatItem)
    {
      //Set up node
      FormatItem = formatItem;

      //If this is an if conditional, then set up the true false extra nodes
      if (formatItem is FormatItemConditionalIf)
      {
        try
        {
          TrueNodes = new List<FormatItemTreeNode>();
          FalseNodes = new List<FormatItemTreeNode>();
        }
        catch
        {
        }
      }
    }
    #endregion

    #region Methods
    /// <summary>
    /// Adds a new true node with the given IFormatItem
    /// </summary>
    /// <param name="formatItem"></param>
    public void AddTrueNode(IFormatItem formatItem)
    {
      // Silently ignores the item when this node is not a conditional-if.
      if(TrueNodes != null)
      {
        TrueNodes.Add(new FormatItemTreeNode(formatItem));
      }
    }

    /// <summary>
    /// Adds a new false node with the given IFormatItem
    /// </summary>
    /// <param name="formatItem"></param>
    public void AddFalseNode(IFormatItem formatItem)
    {
      // Silently ignores the item when this node is not a conditional-if.
      if(FalseNodes != null)
      {
        FalseNodes.Add(new FormatItemTreeNode(formatItem));
      }
    }
    #endregion

    #region Properties
    /// <summary>
    /// The IFormatItem this node represents
    /// </summary>
    public IFormatItem FormatItem { get; private set; }

    /// <summary>
    /// The next node in the tree is the true path is taken
    /// </summary>
    public List<FormatItemTreeNode> TrueNodes { get; private set; }

    /// <summary>
    /// The next node in the tree is the false path is taken
    /// </summary>
    public List<FormatItemTreeNode> FalseNodes { get; private set; }
    #endregion
  }
}
