/*
 * Holds a dimming rate, whose setter passes the field, value and name to the inherited
 * SetProperty.
 */
namespace EvbeVik
{
	class DimmingRateInfo : InfoBaseClass
	{
		private double _dimmingRate;
		public double DimmingRate
		{
			get { return this._dimmingRate; }
			set { this.SetProperty(ref this._dimmingRate, value, "DimmingRate"); }
		}
	}
}
