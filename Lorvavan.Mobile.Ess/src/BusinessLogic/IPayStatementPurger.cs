namespace Lorvavan.Mobile.Ess.BusinessLogic
{
	public interface IPayStatementPurger
	{
		/// <summary>
		/// Deletes the downloaded pay statements beyond the most recently written ones.
		/// </summary>
		void PurgePayStatements();
	}
}
