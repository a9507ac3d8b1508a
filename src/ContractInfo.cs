/// <summary>
/// Contract terms for a bid; demandedWages and previeousOffer start at -1, while the other values
/// start at 0.
/// </summary>
public class ContractInfo {


	public int wagespw;
	
	public int signingFee;
	
	public int demandedWages;
	
	public int previeousOffer;
	
	public int negotiationCount;

	public ContractInfo ()
	{
		this.wagespw = 0;
		this.signingFee = 0;
		this.demandedWages = -1;
		this.previeousOffer = -1;
		this.negotiationCount = 0;
	}
}
