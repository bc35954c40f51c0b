/*
 * Holds a single setting, UseIOSReview, which starts out false.
 */
using UnityEngine;

namespace PaperPlaneTools
{
	public class RateBoxSettings {

		public RateBoxSettings()
		{
			UseIOSReview = false;
		}

		public bool UseIOSReview {
			get;
			set;
		}
	}
}
