/*
 * Supplies ready-made sets of stable states for a ControlInfo. The factory methods build a new
 * ControlInfo around an entity and fill its states, while the Apply methods rewrite the states of
 * an existing one. Each step picks a stable state by an index read from VQ, casts it to
 * EStableState and overwrites one field, so fields not named in a preset keep whatever the
 * BasicState already held. Positions are copied from the entity's position at call time, so an
 * entity moved afterwards needs SetAllPositions or another preset. CompositeControlInfo builds its
 * main image's ControlInfo through Create.
 */
namespace A
{
    /// <summary>
    /// 控件状态信息的预设
    /// </summary>
    public sealed class ControlInfoBuilder
    {
        public ControlInfoBuilder()
        {
        }

        /// <summary>
        /// Writes scales and alphas from VQ values and copies the entity's position into several
        /// states; if two lines pick the same state, each write still touches only its own field.
        /// </summary>
        public static void ApplyPreset1(ControlInfo info)
        {
            K entity = info.Entity;
            // Each index must fall inside the array the ControlInfo constructor allocated and on a
            // slot holding a BasicState; otherwise GetStableState throws, or it returns null and
            // the field write throws.
            info.GetStableState((ControlInfo.EStableState)VQ.C(10128)).Scale = XP.D(VQ.cte(10132));
            info.GetStableState((ControlInfo.EStableState)VQ.C(10136)).Alpha = XP.D(VQ.cte(10140));
            // A state given the entity's position leaves the entity where it stood at preset time
            // whenever that state is applied.
            info.GetStableState((ControlInfo.EStableState)VQ.C(10144)).Position = entity.Position;
            info.GetStableState((ControlInfo.EStableState)VQ.C(10148)).Position = entity.Position;
            info.GetStableState((ControlInfo.EStableState)VQ.C(10152)).Scale = XP.D(VQ.cte(10156));
            info.GetStableState((ControlInfo.EStableState)VQ.C(10160)).Alpha = XP.D(VQ.cte(10164));
            info.GetStableState((ControlInfo.EStableState)VQ.C(10168)).Position = entity.Position;
            info.GetStableState((ControlInfo.EStableState)VQ.C(10172)).Scale = XP.D(VQ.cte(10176));
            info.GetStableState((ControlInfo.EStableState)VQ.C(10180)).Alpha = XP.D(VQ.cte(10184));
            info.GetStableState((ControlInfo.EStableState)VQ.C(10188)).Position = entity.Position;
            info.GetStableState((ControlInfo.EStableState)VQ.C(10192)).Scale = XP.D(VQ.cte(10196));
            info.GetStableState((ControlInfo.EStableState)VQ.C(10200)).Position = entity.Position;
            info.GetStableState((ControlInfo.EStableState)VQ.C(10204)).Scale = XP.D(VQ.cte(10208));
            info.GetStableState((ControlInfo.EStableState)VQ.C(10212)).Alpha = XP.D(VQ.cte(10216));
            info.GetStableState((ControlInfo.EStableState)VQ.C(10220)).Position = entity.Position;
        }

        /// <summary>
        /// Same shape as ApplyPreset1: fifteen writes with the same order of fields, using its own
        /// run of VQ indices and values.
        /// </summary>
        public static void ApplyPreset2(ControlInfo info)
        {
            K entity = info.Entity;
            info.GetStableState((ControlInfo.EStableState)VQ.C(10224)).Scale = XP.D(VQ.cte(10228));
            info.GetStableState((ControlInfo.EStableState)VQ.C(10232)).Alpha = XP.D(VQ.cte(10236));
            info.GetStableState((ControlInfo.EStableState)VQ.C(10240)).Position = entity.Position;
            info.GetStableState((ControlInfo.EStableState)VQ.C(10244)).Position = entity.Position;
            info.GetStableState((ControlInfo.EStableState)VQ.C(10248)).Scale = XP.D(VQ.cte(10252));
            info.GetStableState((ControlInfo.EStableState)VQ.C(10256)).Alpha = XP.D(VQ.cte(10260));
            info.GetStableState((ControlInfo.EStableState)VQ.C(10264)).Position = entity.Position;
            info.GetStableState((ControlInfo.EStableState)VQ.C(10268)).Scale = XP.D(VQ.cte(10272));
            info.GetStableState((ControlInfo.EStableState)VQ.C(10276)).Alpha = XP.D(VQ.cte(10280));
            info.GetStableState((ControlInfo.EStableState)VQ.C(10284)).Position = entity.Position;
            info.GetStableState((ControlInfo.EStableState)VQ.C(10288)).Scale = XP.D(VQ.cte(10292));
            info.GetStableState((ControlInfo.EStableState)VQ.C(10296)).Position = entity.Position;
            info.GetStableState((ControlInfo.EStableState)VQ.C(10300)).Scale = XP.D(VQ.cte(10304));
            info.GetStableState((ControlInfo.EStableState)VQ.C(10308)).Alpha = XP.D(VQ.cte(10312));
            info.GetStableState((ControlInfo.EStableState)VQ.C(10316)).Position = entity.Position;
        }

        /// <summary>
        /// Again the fifteen-write shape of ApplyPreset1, with its own VQ indices and values.
        /// </summary>
        public static void ApplyPreset3(ControlInfo info)
        {
            K entity = info.Entity;
            info.GetStableState((ControlInfo.EStableState)VQ.C(10320)).Scale = XP.D(VQ.cte(10324));
            info.GetStableState((ControlInfo.EStableState)VQ.C(10328)).Alpha = XP.D(VQ.cte(10332));
            info.GetStableState((ControlInfo.EStableState)VQ.C(10336)).Position = entity.Position;
            info.GetStableState((ControlInfo.EStableState)VQ.C(10340)).Position = entity.Position;
            info.GetStableState((ControlInfo.EStableState)VQ.C(10344)).Scale = XP.D(VQ.cte(10348));
            info.GetStableState((ControlInfo.EStableState)VQ.C(10352)).Alpha = XP.D(VQ.cte(10356));
            info.GetStableState((ControlInfo.EStableState)VQ.C(10360)).Position = entity.Position;
            info.GetStableState((ControlInfo.EStableState)VQ.C(10364)).Scale = XP.D(VQ.cte(10368));
            info.GetStableState((ControlInfo.EStableState)VQ.C(10372)).Alpha = XP.D(VQ.cte(10376));
            info.GetStableState((ControlInfo.EStableState)VQ.C(10380)).Position = entity.Position;
            info.GetStableState((ControlInfo.EStableState)VQ.C(10384)).Scale = XP.D(VQ.cte(10388));
            info.GetStableState((ControlInfo.EStableState)VQ.C(10392)).Position = entity.Position;
            info.GetStableState((ControlInfo.EStableState)VQ.C(10396)).Scale = XP.D(VQ.cte(10400));
            info.GetStableState((ControlInfo.EStableState)VQ.C(10404)).Alpha = XP.D(VQ.cte(10408));
            info.GetStableState((ControlInfo.EStableState)VQ.C(10412)).Position = entity.Position;
        }

        /// <summary>
        /// The ControlInfo is built first, because GetStableState needs the state slots its
        /// constructor allocates and fills; ApplyDefaultStates then overwrites selected fields.
        /// </summary>
        public static ControlInfo Create(K entity)
        {
            ControlInfo info = new ControlInfo(entity);
            ApplyDefaultStates(info);
            return info;
        }

        /// <summary>
        /// Twelve writes: scales and alphas from VQ values, and positions from the entity; the
        /// letter alias F(ControlInfo) forwards here.
        /// </summary>
        public static void ApplyDefaultStates(ControlInfo info)
        {
            K entity = info.Entity;
            info.GetStableState((ControlInfo.EStableState)VQ.C(10416)).Scale = XP.D(VQ.cte(10420));
            info.GetStableState((ControlInfo.EStableState)VQ.C(10424)).Alpha = XP.D(VQ.cte(10428));
            info.GetStableState((ControlInfo.EStableState)VQ.C(10432)).Position = entity.Position;
            info.GetStableState((ControlInfo.EStableState)VQ.C(10436)).Position = entity.Position;
            info.GetStableState((ControlInfo.EStableState)VQ.C(10440)).Position = entity.Position;
            info.GetStableState((ControlInfo.EStableState)VQ.C(10444)).Scale = XP.D(VQ.cte(10448));
            info.GetStableState((ControlInfo.EStableState)VQ.C(10452)).Position = entity.Position;
            info.GetStableState((ControlInfo.EStableState)VQ.C(10456)).Scale = XP.D(VQ.cte(10460));
            info.GetStableState((ControlInfo.EStableState)VQ.C(10464)).Position = entity.Position;
            info.GetStableState((ControlInfo.EStableState)VQ.C(10468)).Position = entity.Position;
            info.GetStableState((ControlInfo.EStableState)VQ.C(10472)).Scale = XP.D(VQ.cte(10476));
            info.GetStableState((ControlInfo.EStableState)VQ.C(10480)).Alpha = XP.D(VQ.cte(10484));
        }

        /// <summary>
        /// Unlike Create, this does not call ApplyDefaultStates; it fills the states itself around
        /// one base scale read from VQ.
        /// </summary>
        public static ControlInfo CreateShifted(K entity)
        {
            ControlInfo info = new ControlInfo(entity);
            // baseScale is read once and written unchanged to four states, and two more get
            // baseScale combined with further VQ values through XP.C, so changing the base VQ
            // value moves all six together.
            XP baseScale = XP.D(VQ.cte(10488));
            info.GetStableState((ControlInfo.EStableState)VQ.C(10492)).Scale = baseScale;
            info.GetStableState((ControlInfo.EStableState)VQ.C(10496)).Alpha = XP.D(VQ.cte(10500));
            info.GetStableState((ControlInfo.EStableState)VQ.C(10504)).Position = entity.Position;
            info.GetStableState((ControlInfo.EStableState)VQ.C(10508)).Scale = baseScale;
            info.GetStableState((ControlInfo.EStableState)VQ.C(10512)).Position = entity.Position;
            info.GetStableState((ControlInfo.EStableState)VQ.C(10516)).Scale = baseScale;
            info.GetStableState((ControlInfo.EStableState)VQ.C(10520)).Position = entity.Position;
            info.GetStableState((ControlInfo.EStableState)VQ.C(10524)).Scale = baseScale;
            info.GetStableState((ControlInfo.EStableState)VQ.C(10528)).Scale = XP.D(VQ.cte(10532));
            info.GetStableState((ControlInfo.EStableState)VQ.C(10536)).Position = entity.Position;
            info.GetStableState((ControlInfo.EStableState)VQ.C(10540)).Scale = XP.C(baseScale, XP.D(VQ.cte(10544)));
            info.GetStableState((ControlInfo.EStableState)VQ.C(10548)).Position = entity.Position;
            info.GetStableState((ControlInfo.EStableState)VQ.C(10552)).Position = entity.Position;
            // Two XP.C steps are applied in turn: baseScale with one VQ value, then that result
            // with another.
            info.GetStableState((ControlInfo.EStableState)VQ.C(10556)).Scale = XP.C(XP.C(baseScale, XP.D(VQ.cte(10560))), XP.D(VQ.cte(10564)));
            info.GetStableState((ControlInfo.EStableState)VQ.C(10568)).Alpha = XP.D(VQ.cte(10572));
            return info;
        }

        /// <summary>
        /// Fills scales, two alphas and positions straight from VQ values and the entity, with no
        /// shared base value.
        /// </summary>
        public static ControlInfo CreateStaged(K entity)
        {
            ControlInfo info = new ControlInfo(entity);
            info.GetStableState((ControlInfo.EStableState)VQ.C(10576)).Scale = XP.D(VQ.cte(10580));
            info.GetStableState((ControlInfo.EStableState)VQ.C(10584)).Alpha = XP.D(VQ.cte(10588));
            info.GetStableState((ControlInfo.EStableState)VQ.C(10592)).Position = entity.Position;
            info.GetStableState((ControlInfo.EStableState)VQ.C(10596)).Scale = XP.D(VQ.cte(10600));
            info.GetStableState((ControlInfo.EStableState)VQ.C(10604)).Position = entity.Position;
            info.GetStableState((ControlInfo.EStableState)VQ.C(10608)).Scale = XP.D(VQ.cte(10612));
            info.GetStableState((ControlInfo.EStableState)VQ.C(10616)).Position = entity.Position;
            info.GetStableState((ControlInfo.EStableState)VQ.C(10620)).Scale = XP.D(VQ.cte(10624));
            info.GetStableState((ControlInfo.EStableState)VQ.C(10628)).Position = entity.Position;
            info.GetStableState((ControlInfo.EStableState)VQ.C(10632)).Scale = XP.D(VQ.cte(10636));
            info.GetStableState((ControlInfo.EStableState)VQ.C(10640)).Position = entity.Position;
            info.GetStableState((ControlInfo.EStableState)VQ.C(10644)).Position = entity.Position;
            info.GetStableState((ControlInfo.EStableState)VQ.C(10648)).Scale = XP.D(VQ.cte(10652));
            info.GetStableState((ControlInfo.EStableState)VQ.C(10656)).Alpha = XP.D(VQ.cte(10660));
            return info;
        }

        /// <summary>
        /// Only positions are written (six times), so scale and alpha keep the BasicState defaults
        /// created by the ControlInfo constructor unless a later Apply method changes them.
        /// </summary>
        public static ControlInfo CreateAnchored(K entity)
        {
            ControlInfo info = new ControlInfo(entity);
            info.GetStableState((ControlInfo.EStableState)VQ.C(10664)).Position = entity.Position;
            info.GetStableState((ControlInfo.EStableState)VQ.C(10668)).Position = entity.Position;
            info.GetStableState((ControlInfo.EStableState)VQ.C(10672)).Position = entity.Position;
            info.GetStableState((ControlInfo.EStableState)VQ.C(10676)).Position = entity.Position;
            info.GetStableState((ControlInfo.EStableState)VQ.C(10680)).Position = entity.Position;
            info.GetStableState((ControlInfo.EStableState)VQ.C(10684)).Position = entity.Position;
            return info;
        }

        /// <summary>
        /// Writes alternating alpha and scale values from VQ (fourteen writes) and leaves every
        /// position alone, so it can be layered over a factory result without moving the control.
        /// </summary>
        public static void ApplyValuePreset1(ControlInfo info)
        {
            info.GetStableState((ControlInfo.EStableState)VQ.C(10688)).Alpha = XP.D(VQ.cte(10692));
            info.GetStableState((ControlInfo.EStableState)VQ.C(10696)).Scale = XP.D(VQ.cte(10700));
            info.GetStableState((ControlInfo.EStableState)VQ.C(10704)).Alpha = XP.D(VQ.cte(10708));
            info.GetStableState((ControlInfo.EStableState)VQ.C(10712)).Scale = XP.D(VQ.cte(10716));
            info.GetStableState((ControlInfo.EStableState)VQ.C(10720)).Alpha = XP.D(VQ.cte(10724));
            info.GetStableState((ControlInfo.EStableState)VQ.C(10728)).Scale = XP.D(VQ.cte(10732));
            info.GetStableState((ControlInfo.EStableState)VQ.C(10736)).Alpha = XP.D(VQ.cte(10740));
            info.GetStableState((ControlInfo.EStableState)VQ.C(10744)).Scale = XP.D(VQ.cte(10748));
            info.GetStableState((ControlInfo.EStableState)VQ.C(10752)).Alpha = XP.D(VQ.cte(10756));
            info.GetStableState((ControlInfo.EStableState)VQ.C(10760)).Scale = XP.D(VQ.cte(10764));
            info.GetStableState((ControlInfo.EStableState)VQ.C(10768)).Alpha = XP.D(VQ.cte(10772));
            info.GetStableState((ControlInfo.EStableState)VQ.C(10776)).Scale = XP.D(VQ.cte(10780));
            info.GetStableState((ControlInfo.EStableState)VQ.C(10784)).Alpha = XP.D(VQ.cte(10788));
            info.GetStableState((ControlInfo.EStableState)VQ.C(10792)).Scale = XP.D(VQ.cte(10796));
        }

        /// <summary>
        /// Same alternating alpha and scale pattern as ApplyValuePreset1 with its own VQ indices
        /// and values; positions are untouched.
        /// </summary>
        public static void ApplyValuePreset2(ControlInfo info)
        {
            info.GetStableState((ControlInfo.EStableState)VQ.C(10800)).Alpha = XP.D(VQ.cte(10804));
            info.GetStableState((ControlInfo.EStableState)VQ.C(10808)).Scale = XP.D(VQ.cte(10812));
            info.GetStableState((ControlInfo.EStableState)VQ.C(10816)).Alpha = XP.D(VQ.cte(10820));
            info.GetStableState((ControlInfo.EStableState)VQ.C(10824)).Scale = XP.D(VQ.cte(10828));
            info.GetStableState((ControlInfo.EStableState)VQ.C(10832)).Alpha = XP.D(VQ.cte(10836));
            info.GetStableState((ControlInfo.EStableState)VQ.C(10840)).Scale = XP.D(VQ.cte(10844));
            info.GetStableState((ControlInfo.EStableState)VQ.C(10848)).Alpha = XP.D(VQ.cte(10852));
            info.GetStableState((ControlInfo.EStableState)VQ.C(10856)).Scale = XP.D(VQ.cte(10860));
            info.GetStableState((ControlInfo.EStableState)VQ.C(10864)).Alpha = XP.D(VQ.cte(10868));
            info.GetStableState((ControlInfo.EStableState)VQ.C(10872)).Scale = XP.D(VQ.cte(10876));
            info.GetStableState((ControlInfo.EStableState)VQ.C(10880)).Alpha = XP.D(VQ.cte(10884));
            info.GetStableState((ControlInfo.EStableState)VQ.C(10888)).Scale = XP.D(VQ.cte(10892));
            info.GetStableState((ControlInfo.EStableState)VQ.C(10896)).Alpha = XP.D(VQ.cte(10900));
            info.GetStableState((ControlInfo.EStableState)VQ.C(10904)).Scale = XP.D(VQ.cte(10908));
        }

        /// <summary>
        /// Six writes, scales and alphas only; positions are untouched.
        /// </summary>
        public static void ApplyValuePreset3(ControlInfo info)
        {
            info.GetStableState((ControlInfo.EStableState)VQ.C(10912)).Scale = XP.D(VQ.cte(10916));
            info.GetStableState((ControlInfo.EStableState)VQ.C(10920)).Alpha = XP.D(VQ.cte(10924));
            info.GetStableState((ControlInfo.EStableState)VQ.C(10928)).Scale = XP.D(VQ.cte(10932));
            info.GetStableState((ControlInfo.EStableState)VQ.C(10936)).Scale = XP.D(VQ.cte(10940));
            info.GetStableState((ControlInfo.EStableState)VQ.C(10944)).Scale = XP.D(VQ.cte(10948));
            info.GetStableState((ControlInfo.EStableState)VQ.C(10952)).Alpha = XP.D(VQ.cte(10956));
        }

        // Letter names: C(K) = Create, D(K) =
        // CreateShifted, E(K) = CreateStaged, F(K) = CreateAnchored; C..I(ZD) = ApplyPreset1..3,
        // ApplyDefaultStates, ApplyValuePreset1..3 (only C(K), E(K) and F(ZD) are called).
        public static ControlInfo C(K entity)
        {
            return Create(entity);
        }

        public static ControlInfo D(K entity)
        {
            return CreateShifted(entity);
        }

        public static ControlInfo E(K entity)
        {
            return CreateStaged(entity);
        }

        public static ControlInfo F(K entity)
        {
            return CreateAnchored(entity);
        }

        public static void F(ControlInfo info)
        {
            ApplyDefaultStates(info);
        }
    }
}
