/*
 * Callback contract with a single method, called to incentivize users.
 */
namespace SelteMex {
	internal interface IuserInIcentivizedCallback {
		void incentivizeUsers();
	}
}
