namespace ComponentOwl.BetterListView
{
	/// <summary>Element whose layout state the control can reset.</summary>
	internal interface IBetterListViewStateElement
	{
		/// <summary>Sets the layout state of the element.</summary>
		void ChangeState(ElementState newState);
	}
}
