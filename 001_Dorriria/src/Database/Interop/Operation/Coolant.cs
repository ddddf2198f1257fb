/*
 * Fills one nozzle's entry in a CoolantParams with its state and, when valid, its position.
 */
using System;
using Dorriria.Operations.Types;

namespace Dorriria.Database.Interop.Operation
{
    public class Coolant
    {

		private static void SetCoolantData(CoolantType index, CoolantStateType state, int bwaFlag, ref CoolantParams coolant)
		{
			coolant.States[index] = state;
			if (Enum.IsDefined(typeof(CoolantPositionType), bwaFlag))
			{
				coolant.Positions[index] = (CoolantPositionType)bwaFlag;
				return;
			}
			// Any flag outside CoolantPositionType falls back to the enum's zero value.
			coolant.Positions[index] = default(CoolantPositionType);
		}

    }
}
