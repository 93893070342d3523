// Country flag codes: the names are the flag sprite suffixes (flag/tex-flag-<code>); 0 = none.
public enum FlagCodeEnum
{
    undefined,
    ae, ar, at, au, az, bd, be, bg, bh, bo, br, by, ca, ch, cl, cn, co, cr, cu, cy, cz, de,
    dk, @do, dz, ec, ee, eg, es, et, fi, fr, gb, gh, gr, gt, hk, hn, hr, hu, id, ie, il, @in,
    iq, ir, @is, it, jm, jo, jp, ke, kh, kr, kw, kz, lb, lk, lt, lu, lv, ma, mn, mo, mx, my,
    ng, ni, nl, no, np, nz, om, pa, pe, ph, pk, pl, pr, pt, py, qa, ro, rs, ru, sa, se, sg,
    si, sk, sv, th, tn, tr, tw, ua, us, uy, uz, ve, vn, za,
}
