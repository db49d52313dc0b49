/*
 * Runs in-app purchasing through StoreKit as a single instance bound to the current Game.
 * Construction subscribes to the StoreKit events and starts a coroutine that retries J() until the
 * base flag cma is set, then requests product data until a product list arrives. F stores the
 * pending item before starting a purchase. When a transaction awaits confirmation, its receipt
 * goes to the main server and verifyPurchaseRoutine polls for the reply, then either applies the
 * parsed purchase or just finishes the transaction. PendingPurchaseItem in the shared state links
 * these steps.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace A
{
	public sealed class NQ:UP
	{
		/// <summary>
		/// Read by the request loop and by C, and set by onProductListReceived.
		/// </summary>
		protected bool productListReceived;
		/// <summary>
		/// These three fields hold one transaction between onPurchaseAwaitingConfirmation and
		/// verifyPurchaseRoutine; a second confirmation arriving before verification ends
		/// overwrites them.
		/// </summary>
		protected string purchasedProductId;
		protected string purchasedTransactionId;
		protected string purchasedReceipt;
		
		private NQ ( Game game ):base( game )
		{
			// The handlers are added here only once, because G constructs a single instance.
			StoreKitManager.autoConfirmTransactions = ( VQ.C(72034) ) != 0;
			StoreKitManager.productListReceivedEvent += this.onProductListReceived;
			StoreKitManager.purchaseSuccessfulEvent += this.onPurchaseSuccessful;
			StoreKitManager.purchaseFailedEvent += this.onPurchaseFailed;
			StoreKitManager.purchaseCancelledEvent += onPurchaseCancelled;
			StoreKitManager.productPurchaseAwaitingConfirmationEvent += onPurchaseAwaitingConfirmation;
			
			requestProducts();
		}
		
		private static readonly HM logger = MM.D;
		
		static protected NQ instance = null;
		
		public static NQ G(Game game)
		{
			// The first call builds the instance, which subscribes the handlers and starts the
			// requests; later calls only swap in the new Game, so handlers are never added twice.
			if(instance == null)
			{
				instance = new NQ(game);
			}
			else
			{
				instance.clz = game;
			}
			
			return ( instance );
		}
		
		protected void requestProducts()
		{
			// The coroutine is hosted by the SharedState of the Game current at the time of
			// construction.
			clz.SharedState.StartCoroutine(requestProductsRoutine());
		}
		
		protected void onPurchaseFailed(string error)
		{
			//LOGGER
			logger.C(UQ.C(273124) + error);

			//RESET PENDING PURCHASE
			clz.SharedState.PendingPurchaseItem = string.Empty;

			// clz.H() follows the clearing, matching the call F makes after it sets the pending
			// item.
			clz.H();
		}
		
		protected void onPurchaseCancelled(string error)
		{
			//LOGGER
			logger.C(UQ.C(273159) + error);
			
			//RESET PENDING PURCHASE
			clz.SharedState.PendingPurchaseItem = string.Empty;

			clz.H();
		}
		
		protected void onProductListReceived( List<StoreKitProduct> productList )
		{
			//LOGGER
			logger.C(UQ.C(273200));
			
			Prime31.Utils.logObject( productList );
			foreach( var product in productList )
			{
				// Adds or overwrites by product id, so a duplicate id in the list keeps the last
				// formatted price.
				if(cmc.ContainsKey(product.productIdentifier))
				{
					cmc[product.productIdentifier] = product.formattedPrice;
				}
				else
				{
					cmc.Add(product.productIdentifier, product.formattedPrice);
				}
			}
			
			// Setting this flag ends the request loop in requestProductsRoutine at its next test.
			productListReceived = ( VQ.C(71918) ) != 0;
		}
		
		protected IEnumerator requestProductsRoutine()
		{
			do
			{
				// cma is checked right after J(), so a success on the first try skips the VQ.cte
				// wait and the log.
				J();
				if ( cma )
				{
					break;
				}
				
				yield return new WaitForSeconds(VQ.cte(73514));
				
				logger.C(UQ.C(275593));
			}
			while ( !cma );
			
			productListReceived = ( VQ.C(73522) ) != 0;
			
			do
			{
				//LOGGER
				logger.C(UQ.C(279145));

				var products = E();
				// All ids from E() go in every request; a list that arrives during the wait ends
				// the loop at the while test, so no further request is sent.
				StoreKitBinding.requestProductData( products );
				
				if(productListReceived)
				{
					yield break;
				}
				
				yield return new WaitForSeconds(VQ.cte(73526));
				
				logger.C(UQ.C(276847));
			}
			while ( productListReceived == false );
		}
		
		protected override string[] E()
		{
			// Builds a new array of 25 ids from UQ.C on each call.
			return new string[]
			{
				UQ.C(273249),
				UQ.C(273336),
				UQ.C(273421),
				UQ.C(273506),
				UQ.C(273591),
				UQ.C(273674),
				UQ.C(273757),
				UQ.C(273846),
				UQ.C(273935),
				UQ.C(274022),
				UQ.C(274109),
				UQ.C(274196),
				UQ.C(274281),
				UQ.C(274368),
				UQ.C(274455),
				UQ.C(274542),
				UQ.C(274627),
				UQ.C(274712),
				UQ.C(274795),
				UQ.C(274884),
				UQ.C(274973),
				UQ.C(275062),
				UQ.C(275149),
				UQ.C(275236),
				UQ.C(275323),
			};
		}
		
		private void onPurchaseSuccessful(StoreKitTransaction transaction)
		{
			logger.C(UQ.C(275398) + transaction);
		}
		
		private void onPurchaseAwaitingConfirmation(StoreKitTransaction transaction)
		{
			logger.C(UQ.C(275437) + transaction);
			// Only the empty string takes this branch, not null. I() runs, a text is shown and,
			// outside the editor, the transaction is finished with no server step.
			if (clz.SharedState.PendingPurchaseItem == string.Empty)
			{
				I();
				get_G().ShowMessage(clz.SharedState.Texts.C(UQ.C(3174)));
				if(!Application.isEditor) {
					StoreKitBinding.finishPendingTransaction(transaction.transactionIdentifier);
				}
			}
			else
			{
				purchasedProductId = transaction.productIdentifier;
				purchasedTransactionId = transaction.transactionIdentifier;
				purchasedReceipt = transaction.base64EncodedTransactionReceipt;
				// The receipt is sent before the verify coroutine starts, and that coroutine then
				// waits for the server's answer.
				clz.MainServerCommunications.C(purchasedReceipt, QM.C());
				clz.SharedState.StartCoroutine(verifyPurchaseRoutine());
			}
		}
		
		
		protected IEnumerator verifyPurchaseRoutine()
		{
			do
			{
				// Yields at least one frame and then keeps yielding while dbm() returns true, so
				// the reply is read no earlier than the next frame.
				yield return null;
			}
			while (clz.MainServerCommunications.dbm());
			
			var responseCode = clz.MainServerCommunications.dbn();

			// This check only logs dbr(); the decision about success is the separate test below.
			if ( (int)responseCode == VQ.C(73558) )
			{
				logger.D(UQ.C(279214) + clz.MainServerCommunications.dbr());
			}
			
			// Any code other than VQ.C(73562) finishes the transaction and clears the pending item
			// without parsing it.
			if ( (int)responseCode != VQ.C(73562) )
			{
				logger.D(UQ.C(279269));
				StoreKitBinding.finishPendingTransaction( purchasedTransactionId );
				clz.SharedState.PendingPurchaseItem = string.Empty;
			}
			else
			{
				logger.C(UQ.C(279348));
				
				// The pending item is hex text. Once decoded, it is split on UQ.C(3059) and its
				// fields are read at VQ.C indices, so F's caller must supply exactly that layout.
				var decodedString = Global.Helper.ConvertHexToString(clz.SharedState.PendingPurchaseItem);
				clz.SharedState.PendingPurchaseItem = string.Empty;
				var purchaseArguments = decodedString.Split(new string[] { UQ.C(3059) }, (StringSplitOptions)VQ.C(73574));
				// int.Parse throws if a numeric field is not a number.
				var userId = int.Parse(purchaseArguments[VQ.C(73578)]);
				var currency = XP.dfj(purchaseArguments[VQ.C(73582)]);
				var quantity = int.Parse(purchaseArguments[VQ.C(73586)]);
				var pendingPurchaseKey = int.Parse(purchaseArguments[VQ.C(73590)]);
				var pendingPurchasePassword = purchaseArguments[VQ.C(73594)];

				clz.C(pendingPurchasePassword[VQ.C(73598)], quantity);

				StoreKitBinding.finishPendingTransaction(purchasedTransactionId);
				clz.H();
				
				base.G();
				clz.MainServerCommunications.C(UQ.C(3066), UQ.C(3093), UQ.C(3110), pendingPurchasePassword, quantity, pendingPurchasePassword);
				clz.MainServerCommunications.C(userId, currency, quantity, pendingPurchaseKey, pendingPurchasePassword, purchasedTransactionId, purchasedReceipt, string.Empty);
				
				// Compares one character of the password with a VQ.C value; the result is passed
				// to get_G().NB with the ids, currency and quantity.
				var isFlagged = pendingPurchasePassword[VQ.C(73602)] == VQ.C(73606);
				get_G().NB(purchasedProductId, purchasedTransactionId, currency, quantity, isFlagged);
			}
		}
		
		
		public override bool C()
		{
			return productListReceived;
		}
		
		protected override void F(string productId, string pendingItem)
		{
			//SET THE PENDING PURCHASE ITEM
			clz.SharedState.PendingPurchaseItem = pendingItem;
			// The pending item is stored before purchaseProduct, so onPurchaseAwaitingConfirmation
			// finds it and takes the verify path.
			clz.H();

			//START THE PURCHASE
			StoreKitBinding.purchaseProduct( productId, VQ.C(72026) );
		}
	}
}
