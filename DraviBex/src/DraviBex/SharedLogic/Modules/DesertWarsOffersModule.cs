/*
 * Works out which package offers the player can take and pays them out. UpdateOffers rebuilds the
 * active list from the offer definitions, the player's level and the cars already owned.
 * ClaimOffer grants an offer's car and its ingame and real money, then moves the offer id from the
 * active list to the claimed list. The state stores offer ids, but ClaimOffer finds an offer by
 * its bank id.
 */
using System.Collections.Generic;
using System.Linq;
using MessagePack;
using DraviBex.Serialization;
using DraviBex.SharedLogicBase;

namespace DraviBex.SharedLogic.Modules
{
	/// <summary>Package offers shown to the player: each fits a level and is claimed once, through its bank id.</summary>
	public class DesertWarsOffersModule : SharedLogicModule<DesertWarsOffersModuleState>
	{
		[GooglePageRef("Offers")] [UnityDI.Dependency] private List<OfferDef> _offers;

		[UnityDI.Dependency] private MoneyModule _moneyModule;

		[UnityDI.Dependency] private CarsModule _carsModule;

		[UnityDI.Dependency] private ExperienceModule _experienceModule;

		public List<string> ActiveOffers => State.ActiveOffers;

		public void ClaimOffer(string bankId)
		{
			// First throws InvalidOperationException when no definition has this bank id, so an
			// unknown id changes nothing.
			var offer = _offers.First(o => o.BankId == bankId);
			if (!string.IsNullOrEmpty(offer.CarId))
				_carsModule.AddCar(offer.CarId);
			_moneyModule.AddIngame(offer.Ingame);
			_moneyModule.AddReal(offer.Real);
			State.ClaimedOffers.Add(offer.Id);
			State.ActiveOffers.Remove(offer.Id);
		}

		[SharedCommand]
		internal void UpdateOffers()
		{
			// An offer stays active only if the level reaches MinLevel, it was never claimed, and
			// it gives no car or a car not yet owned; e.g. MinLevel 3 at level 2 is left out.
			State.ActiveOffers = _offers
				.Where(o => o.MinLevel <= _experienceModule.Level && !State.ClaimedOffers.Contains(o.Id)
					&& (string.IsNullOrEmpty(o.CarId) || !_carsModule.IsOwned(o.CarId)))
				.Select(o => o.Id)
				.ToList();
		}
	}

	[MessagePackObject]
	public class DesertWarsOffersModuleState
	{
		[Key(0)] public List<string> ActiveOffers = new List<string>();
		[Key(1)] public List<string> ClaimedOffers = new List<string>();
	}
}
