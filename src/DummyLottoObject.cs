using UnityEngine;

/// <summary>
/// DummyLottoObject cover lotto data of user bet.
/// </summary>
public class DummyLottoObject {
    /// <summary>
    /// The m_lotto number.
    /// </summary>
    string m_lottoNumber;
    /// <summary>
    /// The m_lotto bet chip.
    /// </summary>
    int m_lottoBetChip;
    /// <summary>
    /// The m_lottoDate
    /// </summary>
    string m_lottoDate;

    /// <summary>
    /// Initializes a new instance of the <see cref="DummyLottoObject"/> class.
    /// </summary>
    /// <param name="lNumber">Lotto number.</param>
    /// <param name="lChip">Bet lotto chip.</param>
    public DummyLottoObject(string lNumber, int lChip) {
        // A bet entry carries a chip amount but no date; lottoDate is left empty.
        this.m_lottoNumber = lNumber;
        this.m_lottoBetChip = lChip;
        this.m_lottoDate = string.Empty;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="DummyLottoObject"/> class.
    /// </summary>
    /// <param name="lNumber">lNumber.</param>
    /// <param name="lDate">lDate.</param>
    public DummyLottoObject(string lNumber, string lDate) {
        // A history entry carries a date but no chip amount; lottoBetChip stays zero.
        this.m_lottoNumber = lNumber;
        this.m_lottoBetChip = 0;
        this.m_lottoDate = lDate;
    }

    /// <summary>
    /// Gets or sets the lotto number.
    /// </summary>
    /// <value>The lotto number.</value>
    public string lottoNumber {
        // Plain field accessors with no checks; null or negative values are stored as given.
        get {
            return this.m_lottoNumber;
        }
        set {
            this.m_lottoNumber = value;
        }
    }
    /// <summary>
    /// Gets or sets the lotto user bet chip.
    /// </summary>
    /// <value>The lotto user bet chip.</value>
    public int lottoBetChip {
        get {
            return this.m_lottoBetChip;
        }
        set {
            this.m_lottoBetChip = value;
        }
    }

    /// <summary>
    /// Gets and Sets lottoDate
    /// </summary>
    /// <value>The lottoDate.</value>
    public string lottoDate {
        get {
            return this.m_lottoDate;
        }
        set {
            this.m_lottoDate = value;
        }
    }
}
