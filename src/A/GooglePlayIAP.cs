/*
 * Runs store billing for the game through the GoogleIAB plugin as one shared instance. The
 * constructor subscribes to GoogleIABManager events and starts a setup coroutine. The coroutine
 * waits for the base class to be ready, initializes billing, queries owned products, consumes any
 * it finds, queries consumables, and repeats until a pass comes back complete. The coroutine and
 * the event handlers communicate only through boolean flags. The coroutine sets a flag, calls the
 * plugin, and then polls until a handler changes that flag. A successful purchase is parsed from
 * its payload and reported to the server, and then setup runs again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace A {
    public sealed partial class GooglePlayIAP : UP {
        /// <summary>
        /// The first call creates the instance. Later calls keep that instance and its event
        /// subscriptions and only replace the game reference.
        /// </summary>
        public static GooglePlayIAP GetInstance(Game game) {
            if (_instance == null) {
                _instance = new GooglePlayIAP(game);
            } else {
                _instance.clz = game;
            }
            return _instance;
        }

        public static GooglePlayIAP G(Game game) {
            return GetInstance(game);
        }


        /// <summary>
        /// These flags are the only link between the plugin callbacks and the setup coroutine. The
        /// values they are set to come from the constant table.
        /// </summary>
        private bool _initialized;
        private bool _inventorySet;
        private bool _consumablesQueried;
        private bool _queryComplete;
        private bool _isSettingUp;

        /// <summary>
        /// OnQueryInventorySucceeded appends to this list. OnConsumePurchaseSucceeded is the only
        /// method that empties it.
        /// </summary>
        private readonly List<GooglePurchase> _availablePurchasesToConsume;
        private bool _billingSupported;
        private bool _queryingForPurchases;
        private bool _queryingForConsumables;
        private bool _consumingItems;

        /// <summary>
        /// This is the order id from the awaiting-verification event. It is sent to the server next
        /// to the order id carried in the final purchase.
        /// </summary>
        private string _orderId;

        private GooglePlayIAP(Game game) : base(game) {
            _availablePurchasesToConsume = new List<GooglePurchase>();
            _orderId = string.Empty;

            GoogleIABManager.billingSupportedEvent += OnBillingSupported;
            GoogleIABManager.billingNotSupportedEvent += OnBillingNotSupported;
            GoogleIABManager.queryInventorySucceededEvent += OnQueryInventorySucceeded;
            GoogleIABManager.queryInventoryFailedEvent += OnQueryInventoryFailed;
            GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += SaveOrderId;
            GoogleIABManager.consumePurchaseSucceededEvent += OnConsumePurchaseSucceeded;
            GoogleIABManager.consumePurchaseFailedEvent += OnConsumePurchaseFailed;
            GoogleIABManager.purchaseSucceededEvent += OnPurchaseSucceeded;
            GoogleIABManager.purchaseFailedEvent += OnPurchaseFailed;

            // Subscribing before setup starts means the plugin's answers to the first init and
            // queries reach the handlers.
            SetupAllPurchases(ConstantTable.ReadInt32(244) != 0);
        }


        private static readonly HM _log = MM.C;
        private static GooglePlayIAP _instance = null;


        private void SaveOrderId(string orderId, string developerPayload) {
            _log.C(UQ.C(1) + orderId + UQ.C(116) + developerPayload);
            _orderId = orderId;
        }


        private string[] GetProductKeys() {
            // The array size and each slot index come from the constant table, so the table sets
            // how many products there are and their order. Any slot that is not assigned stays
            // null.
            string[] s = new string[ConstantTable.ReadInt32(8)];
            s[ConstantTable.ReadInt32(12)] = UQ.C(143);
            s[ConstantTable.ReadInt32(16)] = UQ.C(228);
            s[ConstantTable.ReadInt32(20)] = UQ.C(313);
            s[ConstantTable.ReadInt32(24)] = UQ.C(398);
            s[ConstantTable.ReadInt32(28)] = UQ.C(483);
            s[ConstantTable.ReadInt32(32)] = UQ.C(568);
            s[ConstantTable.ReadInt32(36)] = UQ.C(653);
            s[ConstantTable.ReadInt32(40)] = UQ.C(746);
            s[ConstantTable.ReadInt32(44)] = UQ.C(839);
            s[ConstantTable.ReadInt32(48)] = UQ.C(932);
            s[ConstantTable.ReadInt32(52)] = UQ.C(1025);
            s[ConstantTable.ReadInt32(56)] = UQ.C(1118);
            return s;
        }


        private string[] GetConsumableKeys() {
            string[] s = new string[ConstantTable.ReadInt32(60)];
            s[ConstantTable.ReadInt32(64)] = UQ.C(1211);
            s[ConstantTable.ReadInt32(68)] = UQ.C(1300);
            s[ConstantTable.ReadInt32(72)] = UQ.C(1389);
            s[ConstantTable.ReadInt32(76)] = UQ.C(1478);
            s[ConstantTable.ReadInt32(80)] = UQ.C(1567);
            s[ConstantTable.ReadInt32(84)] = UQ.C(1656);
            s[ConstantTable.ReadInt32(88)] = UQ.C(1745);
            s[ConstantTable.ReadInt32(92)] = UQ.C(1842);
            s[ConstantTable.ReadInt32(96)] = UQ.C(1939);
            s[ConstantTable.ReadInt32(100)] = UQ.C(2036);
            s[ConstantTable.ReadInt32(104)] = UQ.C(2133);
            s[ConstantTable.ReadInt32(108)] = UQ.C(2230);
            s[ConstantTable.ReadInt32(112)] = UQ.C(2327);
            return s;
        }


        /// <summary>
        /// Products come first and consumables follow, each in its array's order.
        /// </summary>
        protected override string[] E() {
            string[] productKeys = GetProductKeys();
            string[] consumableKeys = GetConsumableKeys();
            List<string> list = new List<string>();
            list.AddRange(productKeys);
            list.AddRange(consumableKeys);
            return list.ToArray();
        }
        protected override void F(string productId, string developerPayload) {
            GoogleIAB.purchaseProduct(productId, developerPayload);
        }


        private void SetupAllPurchases(bool byCode) {
            // StartCoroutine runs the routine up to its first yield straight away, so _isSettingUp
            // is already updated when this returns. That limits overlapping starts from the
            // purchase handlers.
            if (_isSettingUp == false) {
                if (byCode) {
                    // Only a call with byCode set presets _queryComplete before the routine runs.
                    _queryComplete = ConstantTable.ReadInt32(116) != 0;
                }
                clz.SharedState.StartCoroutine(SetupAllPurchasesRoutine());
            }
        }
        private IEnumerator SetupAllPurchasesRoutine() {
            _isSettingUp = ConstantTable.ReadInt32(72046) != 0;
            _log.C(UQ.C(275522));

            // Calls J until the base class reports cma, waiting a table-given number of seconds
            // between tries.
            do {
                J();
                if (!cma) {
                    yield return new WaitForSeconds(ConstantTable.ReadSingle(72050));
                    _log.C(UQ.C(275593));
                }
            } while (!cma);

            // Each pass sends init again with the license key and then waits while
            // _billingSupported stays set. Only OnBillingSupported can change _initialized, which
            // ends this loop.
            while (_initialized == false) {
                cmb = clz.SharedState.Texts.C(UQ.C(275654));
                _billingSupported = ConstantTable.ReadInt32(72058) != 0;

                string licenseKey = UQ.C(275689);
                _log.C(UQ.C(276475));
                GoogleIAB.init(licenseKey);
                while (_billingSupported) {
                    yield return new WaitForSeconds(ConstantTable.ReadSingle(72062));
                    _log.C(UQ.C(276518));
                }
                if (_initialized == false) {
                    yield return new WaitForSeconds(ConstantTable.ReadSingle(72070));
                    _log.C(UQ.C(276587));
                }
            }
            cmb = clz.SharedState.Texts.C(UQ.C(276674));

            // Each outer pass repeats both inventory queries. A failed consume leaves
            // _queryComplete unchanged, so the whole pass runs again.
            do {
                _inventorySet = ConstantTable.ReadInt32(72078) != 0;
                do {
                    _queryingForPurchases = ConstantTable.ReadInt32(72082) != 0;
                    _log.C(UQ.C(276717));
                    string[] productKeys = GetProductKeys();
                    GoogleIAB.queryInventory(productKeys);
                    while (_queryingForPurchases) {
                        yield return new WaitForSeconds(ConstantTable.ReadSingle(72086));
                        _log.C(UQ.C(276778));
                    }
                    // _inventorySet changes only in OnQueryInventorySucceeded, so a failed query
                    // leaves it unchanged and the query is sent again after a pause.
                    if (_inventorySet == false) {
                        yield return new WaitForSeconds(ConstantTable.ReadSingle(72094));
                        _log.C(UQ.C(276847));
                    }
                } while (_inventorySet == false);

                // The pass counts as complete only when the number of pending purchases equals a
                // table value. Otherwise the pending purchases are consumed first.
                _queryComplete = _availablePurchasesToConsume.Count == ConstantTable.ReadInt32(72102);

                if (_queryComplete == false) {
                    _consumingItems = ConstantTable.ReadInt32(72106) != 0;

                    // A single matching count uses the one-item consume call. Any other count
                    // copies every product id into an array and consumes them together.
                    if (_availablePurchasesToConsume.Count == ConstantTable.ReadInt32(72110)) {
                        _log.C(UQ.C(276934) + _availablePurchasesToConsume[ConstantTable.ReadInt32(72114)].productId + UQ.C(276997));
                        GoogleIAB.consumeProduct(_availablePurchasesToConsume[ConstantTable.ReadInt32(72118)].productId);
                    } else {
                        string[] consumeList = new string[_availablePurchasesToConsume.Count];
                        for (int index = ConstantTable.ReadInt32(72122); index < _availablePurchasesToConsume.Count; index += ConstantTable.ReadInt32(72130)) {
                            consumeList[index] = _availablePurchasesToConsume[index].productId;
                        }
                        _log.C(UQ.C(277002) + consumeList + UQ.C(7540));
                        GoogleIAB.consumeProducts(consumeList);
                    }

                    // OnConsumePurchaseSucceeded clears the list and sets _queryComplete and
                    // _consumingItems. OnConsumePurchaseFailed changes only _consumingItems.
                    while (_consumingItems) {
                        yield return new WaitForSeconds(ConstantTable.ReadSingle(72134));
                        _log.C(UQ.C(277065));
                    }
                }

                _consumablesQueried = ConstantTable.ReadInt32(72142) != 0;
                // Consumables go through the same success handler. _queryingForPurchases tells the
                // two queries apart.
                do {
                    _queryingForConsumables = ConstantTable.ReadInt32(72146) != 0;
                    _log.C(UQ.C(277128));
                    string[] consumableKeys = GetConsumableKeys();
                    GoogleIAB.queryInventory(consumableKeys);
                    while (_queryingForConsumables) {
                        yield return new WaitForSeconds(ConstantTable.ReadSingle(72150));
                        _log.C(UQ.C(277187));
                    }
                    if (_consumablesQueried == false) {
                        yield return new WaitForSeconds(ConstantTable.ReadSingle(72158));
                        _log.C(UQ.C(277254));
                    }
                } while (_consumablesQueried == false);
            } while (_queryComplete == false);

            // The flag is reset from the table here so that SetupAllPurchases can start a new run.
            _isSettingUp = ConstantTable.ReadInt32(72166) != 0;
            yield return null;
        }


        private void OnBillingSupported() {
            _log.C(UQ.C(2418));
            _initialized = ConstantTable.ReadInt32(120) != 0;
            _billingSupported = ConstantTable.ReadInt32(124) != 0;
        }
        private void OnBillingNotSupported(string message) {
            _log.D(UQ.C(2465) + message);
            _billingSupported = ConstantTable.ReadInt32(128) != 0;
        }
        /// <summary>
        /// One handler serves both queries. If _queryingForPurchases is still set, the answer
        /// belongs to the product query, and otherwise to the consumable query.
        /// </summary>
        private void OnQueryInventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus) {
            if (_queryingForPurchases) {
                _log.C(!_queryingForPurchases ? UQ.C(2613) : UQ.C(2522));
            }

            foreach (GoogleSkuInfo current in skus) {
                // Prices are stored in cmc by product id, and a repeated id overwrites the earlier
                // price.
                if (cmc.ContainsKey(current.productId)) {
                    cmc[current.productId] = current.price;
                } else {
                    cmc.Add(current.productId, current.price);
                }
                _log.C(UQ.C(2702) + current.productId + UQ.C(2793) + current.price + UQ.C(2816));
            }

            foreach (GooglePurchase current2 in purchases) {
                _availablePurchasesToConsume.Add(current2);
            }
            if (_queryingForPurchases) {
                _queryingForPurchases = ConstantTable.ReadInt32(156) != 0;
                _inventorySet = ConstantTable.ReadInt32(160) != 0;
            } else {
                _queryingForConsumables = ConstantTable.ReadInt32(164) != 0;
                _consumablesQueried = ConstantTable.ReadInt32(168) != 0;
            }
        }
        /// <summary>
        /// Both query flags are changed, so whichever wait loop is active can end. The matching
        /// do-while then repeats the query.
        /// </summary>
        private void OnQueryInventoryFailed(string message) {
            _log.D(UQ.C(2819) + message);
            _queryingForPurchases = ConstantTable.ReadInt32(172) != 0;
            _queryingForConsumables = ConstantTable.ReadInt32(176) != 0;
        }


        private void OnConsumePurchaseSucceeded(GooglePurchase purchase) {
            _log.C(UQ.C(2878) + purchase);
            _availablePurchasesToConsume.Clear();
            _queryComplete = ConstantTable.ReadInt32(180) != 0;
            _consumingItems = ConstantTable.ReadInt32(184) != 0;
        }
        private void OnConsumePurchaseFailed(string message) {
            _log.D(UQ.C(2945) + message);
            _consumingItems = ConstantTable.ReadInt32(188) != 0;
        }


        private void OnPurchaseSucceeded(GooglePurchase purchase) {
            _log.C(UQ.C(3006) + purchase);


            // developerPayload holds hex text. After decoding, it is split on one separator into
            // player id, shop type, purchase type, price offset and product id, each at a
            // table-given index. int.Parse throws if a numeric field does not parse.
            string payload = Global.Helper.ConvertHexToString(purchase.developerPayload);

            string[] separators = new string[ConstantTable.ReadInt32(192)];
            separators[ConstantTable.ReadInt32(196)] = UQ.C(3059);
            string[] dataFromPayload = payload.Split(separators, StringSplitOptions.None);

            int playerId = int.Parse(dataFromPayload[ConstantTable.ReadInt32(204)]);
            XP shopType = XP.dfj(dataFromPayload[ConstantTable.ReadInt32(208)]);
            int purchaseType = int.Parse(dataFromPayload[ConstantTable.ReadInt32(212)]);
            int priceOffset = int.Parse(dataFromPayload[ConstantTable.ReadInt32(216)]);
            string productId = dataFromPayload[ConstantTable.ReadInt32(220)];
            // One character of the product id, at a table-given position, is passed to clz.C
            // together with the purchase type.
            clz.C(productId[ConstantTable.ReadInt32(224)], purchaseType);
            base.G();

            clz.MainServerCommunications.C(UQ.C(3066)
                , UQ.C(3093)
                , UQ.C(3110)
                , productId, purchaseType, productId);
            // This sends the purchase's own order id and the id saved by SaveOrderId, along with
            // the signature.
            clz.MainServerCommunications.C(playerId, shopType, purchaseType, priceOffset
                , productId, purchase.orderId, _orderId, purchase.signature);
            // The result depends on whether one character of the product id equals a table-given
            // code.
            bool isSparksPurchase = productId[ConstantTable.ReadInt32(228)] == ConstantTable.ReadInt32(232);

            Game.Wrappers.NB(purchase.productId, purchase.orderId, shopType, purchaseType, isSparksPurchase);
            // Setup runs again so that newly bought items are queried and consumed.
            SetupAllPurchases(ConstantTable.ReadInt32(236) != 0);
        }
        private void OnPurchaseFailed(string message, int errorCode) {
            // On failure the handler calls I, shows a text looked up through clz, and restarts
            // setup.
            _log.E(UQ.C(3127) + message);
            I();
            get_G().ShowMessage(clz.SharedState.Texts.C(UQ.C(3174)));
            SetupAllPurchases(ConstantTable.ReadInt32(240) != 0);
        }
    }
}
